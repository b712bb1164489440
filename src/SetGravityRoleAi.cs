/*
 * Builds a gravity record from the event parameters, marks it valid and deposits it on the AI.
 */
using UnityEngine;

public class SetGravityRoleAi : UnityAIEvent {

	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
        GameStruct.Gravity gravity = new GameStruct.Gravity();
        Vector2 gx =parameter[0];
        Vector2 gy =parameter[1];
        Vector2 gz =parameter[4];
        // Each axis is its base x plus a random share of its spread y; a base of 2 and a spread of
        // 4 give a value from 2 to 6.
        gravity._Gx = gx.x + Random.value * gx.y;
        gravity._Gy =gy.x + Random.value * gy.y;
        gravity._Gz = gz.x + Random.value * gz.y;
        gravity._Gt = parameter[2];
        gravity._declineStop=parameter[3];
        gravity._StopT=parameter[5];
        gravity._valid = true;
        unityAI.depositGravity = gravity;
		return UAiEventState.ExitEvent;
	}
}
