/*
 * Changes the layer of the object in parameter 0 using the value in parameter 2. Op 0 assigns it,
 * op 1 ANDs it with the current layer number, and op 2 ORs it; any other op leaves the layer
 * unchanged.
 */
using UnityEngine;

public class UAiObjectSetLayer : UnityAIEvent
{
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
		GameObject obj  = (GameObject)parameter[0];
		if(obj == null){
			return UAiEventState.ExitEvent;
		}
		
		int op = (int)parameter[1];
		int layer = (int)parameter[2];
		
		switch(op)
		{
		case 0:obj.layer = layer;break;
		case 1:obj.layer &=layer;break;
		case 2:obj.layer|=layer;break;
		}
		
		return UAiEventState.ExitEvent;
	}
}
