/*
 * Moves the running AI to a random point on a circle around a tracked object, then orbits that
 * object. FirstUpdate reads the target, radius, approach speed, orbit speed and facing flag, and
 * picks the point. ReUpdate can turn the AI toward the target, then runs stage 0 (the approach) or
 * stage 1 (the orbit, whose centre trails the target).
 */
using UnityEngine;

public class UAiCustom01 : UnityAIEvent
{

	float m_r;
	float m_angle;
	float m_speed;
	Transform m_trackTransform;

	Vector3 orgPoint;
	float trackSpeed;
	bool faceOther;


	Vector3 t_point;
	float t_an;
	int _state;

	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		GameObject g = (GameObject)parameter[0];
		if (g == null)
		{
			return UAiEventState.ExitEvent;
		}
		m_trackTransform = g.transform;

		m_r = (float)parameter[3];
		trackSpeed = (float)parameter[4];
		m_speed = (float)parameter[5];
		faceOther = (bool)parameter[6];
		//记录追踪的原始位置
		orgPoint = m_trackTransform.transform.position;
		//获取随机角度
		t_an = UnityEngine.Random.Range(0f, 360f);
		//获得随机目标位置
		t_point = CircularPos(orgPoint, m_r, t_an);

		return ReUpdate(unityAI, threadRealTime);
	}

	public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
	{
		if (faceOther == true && m_trackTransform != null)
		{
			if (m_trackTransform.transform.position.x > unityAI.transform.position.x)
			{
				unityAI.face = GameEnum.Face.FaceRight;
			}
			else
			{
				unityAI.face = GameEnum.Face.FaceLeft;
			}
		}
		switch (_state)
		{
			case 0:
				return Goto_1_target(unityAI);
			case 1:
				return _2_Circular(unityAI);
		}
		return UAiEventState.FrameRender;
	}
	private UAiEventState Goto_1_target(UnityAI unityAI)
	{
		// Each update moves trackSpeed units straight at the point. With trackSpeed 0.5 and a gap
		// of 2, the gap falls to 1.5, then 1, then 0.5; at 0.5 the AI snaps onto the point and the
		// orbit starts from that angle.
		Vector3 dis = trackSpeed * Vector3.Normalize(t_point - unityAI.transform.position);
		unityAI.transform.position += dis;
		if (Vector3.Distance(unityAI.transform.position, t_point) <= trackSpeed)
		{
			_state = 1;
			m_angle = t_an;
			unityAI.transform.position = t_point;
		}
		return UAiEventState.FrameRender;
	}
	public UAiEventState _2_Circular(UnityAI unityAI)
	{
		if (m_trackTransform == null)
		{
			return UAiEventState.ExitEvent;
		}
		//计算当前所在的角度
		m_angle += m_speed * Time.fixedDeltaTime;
		if (m_angle > 360)
		{
			m_angle = m_angle - 360;
		}
		//计算中心位置是否变更  跟随被追踪对象改变
		if (orgPoint.x > m_trackTransform.transform.position.x)
		{
			orgPoint.x -= Time.fixedDeltaTime * trackSpeed;
			if (orgPoint.x < m_trackTransform.transform.position.x)
			{
				orgPoint.x = m_trackTransform.transform.position.x;
			}
		}
		if (orgPoint.x < m_trackTransform.transform.position.x)
		{
			orgPoint.x += Time.fixedDeltaTime * trackSpeed;
			if (orgPoint.x > m_trackTransform.transform.position.x)
			{
				orgPoint.x = m_trackTransform.transform.position.x;
			}
		}
		if (orgPoint.y > m_trackTransform.transform.position.y)
		{
			orgPoint.y -= Time.fixedDeltaTime * trackSpeed;
			if (orgPoint.y < m_trackTransform.transform.position.y)
			{
				orgPoint.y = m_trackTransform.transform.position.y;
			}
		}
		if (orgPoint.y < m_trackTransform.transform.position.y)
		{
			orgPoint.y += Time.fixedDeltaTime * trackSpeed;
			if (orgPoint.y > m_trackTransform.transform.position.y)
			{
				orgPoint.y = m_trackTransform.transform.position.y;
			}
		}
		unityAI.transform.position = CircularPos(orgPoint, m_r, m_angle);
		return UAiEventState.FrameRender;
	}


	/// <summary>
	/// Angle 0 gives the centre plus (r,0) and angle 90 the centre plus (0,r); z is kept from the
	/// centre.
	/// </summary>
	private Vector3 CircularPos(Vector3 center, float r, float angle)
	{
		float x = center.x + r * Mathf.Cos(angle * Mathf.Deg2Rad);
		float y = center.y + r * Mathf.Sin(angle * Mathf.Deg2Rad);
		return new Vector3(x, y, center.z);
	}
	//===============================================================================
	//【功能】: 返回 已x0,y0为圆心半径为r的圆是否包含 x,y 这个点
	//【参数】:x0,y0 圆心坐标, r半径，x，y需要判断的点坐标
	//【返回】:bool 已x0,y0为圆心半径为r的圆是否包含 x,y 这个点
	//===============================================================================
	public bool IsInCircle(float x0, float y0, float r, float x, float y)
	{
		// The edge counts as inside: centre (0,0), r 5 and point (3,4) give distance 5 and return
		// true.
		double distance = System.Math.Sqrt((x - x0) * (x - x0) + (y - y0) * (y - y0));
		return distance <= r;
	}

}
