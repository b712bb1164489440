/*
 * Base for UI components bound to an AI; Link does nothing here.
 */
using UnityEngine;

public class UiHpLink : MonoBehaviour {

	public virtual void Link(DataList param,UnityAI unityAi,bool isRectTransform,Object transformObj,Vector3 offset)
	{

	}
}
