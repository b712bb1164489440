/*
 * Hides or shows the renderers of every descendant of the AI, but not the AI's own renderer, by
 * walking the transform tree recursively. Hiding marks each renderer it turns off with an
 * AutoChildrenRenderer. Showing re-enables only marked renderers and removes the marker, so
 * renderers that were already off before hiding stay off.
 */
using UnityEngine;

public class UAiObejctRender : UnityAIEvent
{
	 void GameObjectChildrenRenderer(Transform tran,bool enabled)
	{
		for(int i = 0 ; i != tran.childCount ; i++){
			Renderer renderer = tran.GetChild(i).GetComponent<Renderer>();
			if(renderer!= null){
				if(enabled==false){
				if(renderer.enabled){
				renderer.enabled = false;
				// Only a renderer that was visible gets a marker, so a renderer hidden twice
				// keeps a single marker.
				tran.GetChild(i).gameObject.AddComponent<AutoChildrenRenderer>();
				}
				}else{
					AutoChildrenRenderer auto = tran.GetChild(i).gameObject.GetComponent<AutoChildrenRenderer>();
				    if(auto!=null)
					{
						renderer.enabled = true;
						Object.DestroyObject(auto);
					}
				}
			}
			GameObjectChildrenRenderer(tran.GetChild(i),enabled);
		}
	}
	
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
		// A value of 0 hides, 1 shows, and any other value does nothing.
		int state = (int)parameter[0];
		switch(state)
		{
		case 0:
			GameObjectChildrenRenderer(unityAI.transform, false);
			break;
		case 1:
			GameObjectChildrenRenderer(unityAI.transform, true);
			break;
		}
		
		return UAiEventState.ExitEvent;
	}
}
