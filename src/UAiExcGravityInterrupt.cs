/*
 * Runs the base gravity motion with the AI's own gravitation switched off, and interrupts it when
 * a userData condition holds. FirstUpdate keeps the parameter list and starts GravityFirst. Each
 * ReUpdate first tests the condition and hands over to IpCtrl if it holds. Otherwise it steps
 * GravityUpdate and turns gravitation back on when the motion ends.
 */
using UnityEngine;

public class UAiExcGravityInterrupt : UnityAiGravity {
	/// <summary>
	/// Set once InterruptUpdate runs, so a later normal exit does not touch the gravitation flag
	/// again.
	/// </summary>
	private bool _interruptUpdate;
	private DataList _parameter;

	//===============================================================================
	//功能: 执行Gravity
	//参数: 无
	//返回: UAiEventState 返回本次事件状态
	//===============================================================================
	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		float speed = (float)parameter[0];
		bool decrement = (bool)parameter[4];
		int index = (int)parameter[1];
		int type = (int)parameter[2];
		int playingParameter = (int)parameter[3];

		_parameter = parameter;

		unityAI.SkipGravitation(true);
		return GravityFirst(unityAI, speed, index, type, playingParameter, decrement);
	}

	//===============================================================================
	//功能: 刷新
	//参数: 无
	//返回: UAiEventState 返回本次事件状态
	//===============================================================================
	public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
	{
		if (IsChange(unityAI, _parameter) == true)
		{
			InterruptUpdate(unityAI, threadRealTime);
			return IpCtrl(unityAI, threadRealTime, _parameter, null);
		}

		// Re-asserts the skip flag whenever it reads false, so gravitation stays off for the whole
		// motion.
		if (unityAI.GetSkipGravitation() == false)
		{
			unityAI.SkipGravitation(true);
		}

		UAiEventState state = GravityUpdate(unityAI);
		if (state == UAiEventState.ExitEvent)
		{
			if (_interruptUpdate == false)
			{
				unityAI.SkipGravitation(false);
			}
		}
		return state;
	}

	//===============================================================================
	//功能: 打断本事件处理容器
	//参数: 无
	//返回: void
	//===============================================================================
	public override void InterruptUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
	{
		_interruptUpdate = true;
		unityAI.SkipGravitation(false);
	}

	private bool IsChange(UnityAI unityAI, DataList parameter)
	{
		int index = (int)parameter[(int)GameEnum.ParameterIndex.ParameSource];
		DataUnit dataUnit = unityAI.userData[index];

		DataUnit other = parameter[(int)GameEnum.ParameterIndex.Value];
		ValueOperation.Operation oper = (ValueOperation.Operation)(int)parameter[(int)GameEnum.ParameterIndex.Operator];

		// Compares the userData slot named by ParameSource with the Value slot, using Operator,
		// and reports a change only when the result, read as an int, is 0.
		if ((int)DataList.Cmp(dataUnit, oper, other, unityAI) == 0)
		{
			return true;
		}
		return false;
	}
}
