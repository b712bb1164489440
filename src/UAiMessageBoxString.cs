/*
 * Follows the same flow as the localized message box, but the title and body arrive as strings and
 * the whole parameter list is handed to the box. The event ends in the same frame the box is
 * created.
 */
using UnityEngine;
using UnityEngine.UI;

public class UAiMessageBoxString : UnityAIEvent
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
                string ssTitle = (string)parameter[2];
                // A title starting with '@' is a localized id: "@12" parses 12 and looks it up.
                // Any other title, including null or empty, is shown as given.
                if(ssTitle != null && ssTitle.Length > 0 && ssTitle.ToCharArray()[0] == '@') {
                    box._title.text = LocalString.GetStringForID(int.Parse(ssTitle.Substring(1)));
                } else {
                    box._title.text = ssTitle;
                }
                box._parameter = parameter;
                box._info.text =(string)parameter[3];
                GameObject eventObj =(GameObject)parameter[1];
                // Parameter 5 wins when true and uses the UnityAI on the new box itself. Otherwise
                // the object in parameter 1 is used, then the calling AI.
                bool isMe = (bool)parameter[5];
                if(isMe){
                    box._eventAI = box.GetComponent<UnityAI>();
                }else
                if(eventObj != null) {
                    box._eventAI = eventObj.GetComponent<UnityAI>();
                }else{
                    box._eventAI = unityAI;
                }
            }
        }
        return UAiEventState.ExitEvent;
        
	}
	
}
