/*
 * Spawns a message box from the prefab in parameter 4, or from the ui/MessageBox resource when
 * that is null. It fills the title and body from the localized string ids in parameters 2 and 3,
 * and it ends the event at once without waiting for the box.
 */
using UnityEngine;
using UnityEngine.UI;

public class UAiMessageBox : UnityAIEvent
{
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
        GameObject prefab = (GameObject)parameter[4];
        if (prefab == null) {
            prefab = Resources.Load("ui/MessageBox", typeof(GameObject)) as GameObject;
        }
        if (prefab != null) {
            GameObject go = GameObject.Instantiate(prefab);
            MessageBoxUI box = go.GetComponent<MessageBoxUI>();
			if (box != null) {
				if(box._title != null){
				box._title.text = LocalString.GetStringForID((int)parameter[2]);
				}
				if(box._info != null){
				box._info.text = LocalString.GetStringForID((int)parameter[3]);
				}
                // The box's _eventAI comes from the UnityAI on the object in parameter 1 when one
                // is given, otherwise from the AI running this event.
                GameObject eventObj =(GameObject)parameter[1];
                if (eventObj != null) {
                    box._eventAI = eventObj.GetComponent<UnityAI>();
                } else {
                    box._eventAI = unityAI;
                }
			}
        }
        return UAiEventState.ExitEvent;
	}
}
