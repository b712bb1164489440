/*
 * Holds a list of effect templates, each a doc name paired with a DataList of field values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
//这是AI 配置和编辑通用的代码--

public class UnityAiEffectTemplate : MonoBehaviour
{

	[Serializable]
	public class EffectDataTemplate
	{
		public string _docName;
		public DataList  _dataField;
	}
	public List<EffectDataTemplate> _templates;
	
}
