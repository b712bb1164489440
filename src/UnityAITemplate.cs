/*
 * Holds templates describing each AI event class: its event name, class name, and the named, typed
 * fields it expects. It also provides deep-copy helpers and lookups by class name or by the
 * Animator string hash of that name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
//这是AI 配置和编辑通用的代码--

[Serializable]
public class UnityAITemplate : MonoBehaviour
{


	[Serializable]
	public class DataField
	{
		public string _fieldName;
		public DataList.ValueType _valueType;
		public string _docName; //文档获取ID
		public DataField ()
		{
		}
		public DataField clone ()
		{
			// string.Clone returns the same instance; a null _fieldName or _docName throws here.
			return new DataField () { _fieldName = _fieldName.Clone () as string, _docName = _docName.Clone () as string, _valueType = _valueType };
		}

	}
	[Serializable]
	public class UnityAIEventTemplate
	{
		public string _eventName;
		public string _className;
		public List<DataField> _dataFields;
		public UnityAIEventTemplate ()
		{
		}
		public UnityAIEventTemplate Clone ()
		{
			UnityAIEventTemplate newDataTemp = new UnityAIEventTemplate ();
			newDataTemp._eventName = _eventName.Clone () as string;
			newDataTemp._className = _className.Clone () as string;
			newDataTemp._dataFields = new List<DataField> ();
			// _dataFields must be non-null. Each field is cloned, so editing the copy leaves the
			// source template's list untouched.
			for (int i = 0; i != _dataFields.Count; ++i) {
				newDataTemp._dataFields.Add (_dataFields [i].clone ());
			}
			return newDataTemp;
		}
	}

	[Serializable]
	public class EffectDataTemplate
	{
		public string _doc;
		public int _id;
		public int _effectType;
		public List<DataField> _dataFields;
	}
	
	public List<UnityAITemplate.UnityAIEventTemplate> _templates;
	public UnityAIEventTemplate GetUnityAIEventTemplate (string className)
	{
		foreach (UnityAITemplate.UnityAIEventTemplate _d in _templates) {
			if (_d._className.Equals (className)) {
				return _d;
			}
		}
		return null;
	}
	/// <summary>
	/// Rehashes every _className on each call and returns the first match, so two names with equal
	/// hashes resolve to the earlier entry.
	/// </summary>
	public UnityAIEventTemplate GetUnityAIEventTemplate (int aiNameHash)
	{
		foreach (UnityAITemplate.UnityAIEventTemplate _d in _templates) {
			if (Animator.StringToHash (_d._className) == aiNameHash) {
				return _d;
			}
		}
		return null;
	}

}
