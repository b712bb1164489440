/*
 * Finds a Transform by the name in parameter 0 and assigns it to the Value of the userData slot
 * given by parameter 2. The type code in parameter 1 picks the search root: the whole scene, its
 * own children, itself, its parent's children, the scene controller's children, or the children of
 * the GameObject in parameter 3.
 */
using UnityEngine;

public class UAiFindComponent : UnityAIEvent {
	public override UAiEventState FirstUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter ) {
		string formula = (string)parameter[0];
		
		int type = (int)parameter[1];
		int index = (int)parameter[2];
		
		Transform findTra = null;
		switch( type ) {
			case 0:
				GameObject submit = GameObject.Find( formula );
				if( submit != null ) {
					findTra = submit.transform;
				}
				break;
			case 1:
				findTra = unityAI.transform.FindChild( formula );
				break;
			case 2:
				findTra = unityAI.transform;
				break;
			case 3:
				if( unityAI.transform.parent != null ) {
					findTra = unityAI.transform.parent.FindChild( formula );
				}
				break;
			case 4:
				if( unityAI.sceneNodeManage.mapNodeSceneCtrl != null ) {
					findTra = unityAI.sceneNodeManage.mapNodeSceneCtrl.transform.FindChild( formula );
				}
				break;
			case 5:
				GameObject submitParent = (GameObject)parameter[3];
				if( submitParent != null ) {
					findTra = submitParent.transform.FindChild( formula );
				}
				break;	
		}
		// The slot is written even when nothing is found or the type is unknown, so it then holds
		// null.
		DataUnit userData = unityAI.userData[index];
		userData.Value = findTra;		
		return UAiEventState.ExitEvent;
	}
}
