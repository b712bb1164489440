using UnityEngine;

/// <summary>
/// Base for custom editor drawing of an event's parameters; the default fills nothing.
/// </summary>
public class EditorUnityAIEvent
{
	/// <summary>
	/// 自定义编辑函数界面
	/// </summary>
	/// <param name="dataList">返回参数</param>
	/// <param name="aiThreadSrcData">当前应用的数据对象</param>
	/// <param name="groupEvent">修改前的事件组，可以从里面取参数，绘制界面</param>
	public virtual void InitDataList(ref DataList dataList, AiThreadSrcData aiThreadSrcData, AiThreadSrcData.EventGroup groupEvent)
	{
		
	}
}
