/*
 * Moves the running AI in a straight line away from the AI of group trigger box 1 while it keeps a
 * separate display rotation. FirstUpdate derives both rotations and reads the speed, the
 * floor-stop flag and the distance limit. ReUpdate steps each frame and, like InterruptUpdate,
 * restores the saved local rotation when the move stops.
 */
using UnityEngine;

public class UAiColliderRayMove : UnityAIEvent {

	float m_speed;
	float m_lastTime;
	Vector3 _localEulerAngles;

	bool checkFloor;//检测到碰撞停止
	float DistanceBreak;//位移距离
	float moveDistance;
	float angle;
	Vector3 objectAngle;
	Vector3 moveAngle;

	public override UAiEventState FirstUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter ) {
		if (groupParameter == null)
		{
			return UAiEventState.ExitEvent;
		}
		TriggerBox tb =(TriggerBox)groupParameter[1];
		UnityAI groupUnityAI = tb != null ? tb.GetUnityAI() : null;
		if (groupUnityAI == null)
		{
			return UAiEventState.ExitEvent;
		}
		Transform selfTransform = unityAI.transform;
		Transform groupTransform = groupUnityAI.transform;


		//计算角度

		angle = 57.29578f * Mathf.Atan((selfTransform.position.y - groupTransform.position.y) / (unityAI.transform.position.x - groupTransform.position.x));
		if ((selfTransform.position.x - groupTransform.position.x) < 0)
		{
			angle -= 90;
		}
		else {
			angle += 90; ;
		}
		_localEulerAngles = unityAI.transform.localEulerAngles;

		moveAngle = new Vector3(0, 0, angle + 180);

		if (unityAI.face == GameEnum.Face.FaceLeft)
		{
			if (angle <= 180 && angle > 90)
			{
				objectAngle = new Vector3(0, -180, (angle - 90) * -1);
			}
			else if (angle >= 0 && angle <= 90)
			{
				objectAngle = new Vector3(0, 180, 90 - angle);
			}
			else
			{
				objectAngle = new Vector3(0, 0, angle + 90);
			}
		}
		else
		{
			if (angle <= 180 && angle > 90)
			{
				objectAngle = new Vector3(0, -180, (angle - 90) * -1);
			}
			else if (angle >= 0 && angle <= 90)
			{
				objectAngle = new Vector3(0, 180, 90 - angle);
			}
			else
			{
				objectAngle = new Vector3(0, 0, angle + 90);
			}
		}
		unityAI.transform.localEulerAngles = objectAngle;
		m_lastTime = unityAI.sceneNodeTime;
		m_speed = (float)parameter[0];
		checkFloor = (bool)parameter[1];
		DistanceBreak = (float)parameter[2];
		moveDistance = 0;
		// m_lastTime was just set, so this step moves nothing, but a distance limit of 0 or less
		// still ends the event at once.
		return ReUpdate( unityAI, threadRealTime );
	}

	public override UAiEventState ReUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime ) {
		
		float currentTime = unityAI.sceneNodeTime - m_lastTime;
		m_lastTime = unityAI.sceneNodeTime;
		float unitDistance = currentTime * m_speed;

		moveDistance += unitDistance;
		// The travel rotation is set only around the Translate, so the AI moves along moveAngle
		// yet shows objectAngle; a speed of 10 over 0.02 time moves 0.2.
		unityAI.transform.localEulerAngles = moveAngle;
		unityAI.transform.Translate(0.0f, unitDistance, 0.0f);
		unityAI.transform.localEulerAngles = objectAngle;
		if ((checkFloor && unityAI.isOnFloor) || moveDistance >= DistanceBreak)
		{
			unityAI.transform.localEulerAngles = _localEulerAngles;
			return UAiEventState.ExitEvent;
		}
		
		return UAiEventState.FrameRender;
	}

	//===============================================================================
	//功能: 打断本事件处理容器
	//参数: 无
	//返回: void
	//===============================================================================
	public override void InterruptUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime ) {
		unityAI.transform.localEulerAngles = _localEulerAngles;
	}
}
