using System;
using UnityEngine;

[Serializable]
public class UnityAIEventData
{
    [Serializable]
	public struct FieldChange
	{
		public int dstParamId;	//目标修改值ID
		public int srcFieldId;	//从什么地方读取数据
	}
	[Serializable]
	public enum FieldChangeType
	{
		None =0 ,
		UserData,	//从用户数据中读取
		BaseData, //从AIEVENT的基础数据中读取
	};
	public DataList _dataList; //参数列表
	public string _classTypeName;
	/// <summary>
	/// Hash of the class name as produced by Animator.StringToHash; UnityAITemplate looks up
	/// templates with the same hash.
	/// </summary>
	public int _aiclassHash; //序列化的class名字
	//修改源,当 FieldChangeType == FieldChangeType.BaseData 时，读取的是UnityAI的DataList数据，
	//  否则读取的是线程UnityAITh.ThreadUserData
	//修改目标 _dataList
	public FieldChangeType _fieldChangeType;
	public FieldChange[] _fieldChangeArray;
}
