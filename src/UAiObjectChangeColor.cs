/*
 * Sets a color on one component of the object in parameter 0: type 0 a SpriteRenderer, 1 a UI
 * Text, 2 a TextMesh. The color channels come from the Vector3 in parameter 2 and the alpha from
 * parameter 3. A missing component or any other type leaves the object unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UAiObjectChangeColor : UnityAIEvent
{
	
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
		GameObject go = (GameObject)parameter[0];
		if(go!=null){
			Vector3 vec = (Vector3)parameter[2];
		    Color co;
            co.r = vec.x;
            co.b = vec.y;
            co.g = vec.z;
			co.a = (float)parameter[3];
			int type = (int)parameter[1];
			switch(type)
			{
			case 0:
				SpriteRenderer sp = go.GetComponent<SpriteRenderer>();
				if(sp!=null)
				{
					sp.color = co;	
				}
				break;
			case 1:
				Text text = go.GetComponent<Text>();
			    if(text != null)
				{
					text.color = co;
				}
				break;
			case 2:
				TextMesh mesh = go.GetComponent<TextMesh>();
				if(mesh!=null)
				{
					mesh.color = co;
				}
				break;
			}
		}
		return UAiEventState.ExitEvent;
	}
}
