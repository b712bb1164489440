/*
 * Clones the GameObject in parameter[0], parents and positions the clone, and, if it carries a
 * UnityAI, gives it this AI's scene node manager, sets its facing and optionally edits its user
 * data. Parameter[5] selects the routine. Case0 keeps the clone's world transform when parenting
 * and falls back to this AI's position. Case1 keeps local values when parenting and moves the
 * clone only when parameter[2] names a source. Any other value creates nothing, and the event
 * always ends in the same update.
 */
using UnityEngine;
using static GameEnum;

public class UAiLoadResource : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		int local = (int)parameter[5];
		switch(local) {
		case 0:Case0(unityAI, parameter);break;
		case 1:Case1(unityAI, parameter);break;
		}
		return UAiEventState.ExitEvent;
	}

	/// <summary>
	/// Parameters: 0 the object to clone, 1 a parent, 2 a position source, 3 the facing mode, 4
	/// whether to parent to this AI, 6 whether to store the clone in user data, 7 its key, 8
	/// whether to reparent to the input scene root, 9 whether to edit the clone's user data, and 10
	/// to 12 that edit's arguments.
	/// </summary>
	private void Case0(UnityAI unityAI, DataList parameter) {
		GameObject original = (GameObject)parameter[0];
		GameObject transformTo = (GameObject)parameter[1];
		GameObject posFrom = (GameObject)parameter[2];
		int local = (int)parameter[3];
		bool thisIsParent = (bool)parameter[4];
		bool isInteractionRoot = (bool)parameter[8];
		if(original) {
			GameObject go = GameObject.Instantiate(original);
			// When parameter[6] is set, the clone is written into this AI's user data under key
			// parameter[7] before any parenting.
			if((bool)parameter[6]) {
				int ud = (int)parameter[7];
				unityAI.userData[ud].Value = go;
			}
			// Parent priority is this AI when parameter[4] is set, then the object in
			// parameter[1], then the scene node manager's transform.
			if(thisIsParent) {
				go.transform.SetParent(unityAI.transform);
			}
			else {
				if(transformTo != null) {
					go.transform.SetParent(transformTo.transform);
				}
				else {
					go.transform.SetParent(unityAI.sceneNodeManage.transform);
				}
			}
			// Interaction-root parenting runs after the choice above and overrides it.
			if(isInteractionRoot) {
				go.transform.SetParent(MapNodeSceneCtrl.FindRootInputSceneNode().transform);
			}
			// SetParent with one argument keeps the world position. The position is then set
			// explicitly: from parameter[2] if given, otherwise from this AI.
			if(posFrom != null) {
				go.transform.position = posFrom.transform.position;
			}
			else {
				go.transform.position = unityAI.transform.position;
			}

			UnityAI loadAI = go.GetComponent<UnityAI>();
			if(loadAI != null) {
				loadAI.sceneNodeManage = unityAI.sceneNodeManage;
				// Facing mode 0 keeps the clone's own facing, 1 copies this AI's, and 2 takes the
				// opposite. For example, this AI at FaceLeft with mode 2 gives FaceRight, and any
				// other facing gives FaceLeft.
				switch(local) {
				case 0: break;
				case 1: loadAI.face = unityAI.face; break;
				case 2:
					if(unityAI.face == Face.FaceLeft) {
						loadAI.face = Face.FaceRight;
					}
					else {
						loadAI.face = Face.FaceLeft;
					}
					break;
				}
				
				// The edit targets the clone's user data, with the clone as context, using
				// parameters 10, 11 and 12.
				if((bool)parameter[9]) {
					DataListValueOp(loadAI.userData, parameter, 10, 11, 12, loadAI);
				}

				// Runs after all parenting and positioning above, so it sees the clone's final
				// placement.
				if(go != null) {
					loadAI.UpdateTirggerBoxLastPos();
				}
			}
		}
	}
	
	private void Case1(UnityAI unityAI, DataList parameter) {
		GameObject original = (GameObject)parameter[0];
		GameObject transformTo = (GameObject)parameter[1];
		GameObject posFrom = (GameObject)parameter[2];
		int local = (int)parameter[3];
		bool thisIsParent = (bool)parameter[4];
		bool isInteractionRoot = (bool)parameter[8];
		if(original) {
			GameObject go = GameObject.Instantiate(original);
			if((bool)parameter[6]) {
				int ud = (int)parameter[7];
				unityAI.userData[ud].Value = go;
			}
			if(thisIsParent) {
				// Passing false keeps the clone's local position, rotation and scale relative to
				// the new parent, unlike Case0.
				go.transform.SetParent(unityAI.transform, false);
			}
			else {
				if(transformTo != null) {
					go.transform.SetParent(transformTo.transform, false);
				}
				else {
					go.transform.SetParent(unityAI.sceneNodeManage.transform, false);
				}
			}
			if(isInteractionRoot) {
				go.transform.SetParent(MapNodeSceneCtrl.FindRootInputSceneNode().transform, false);
			}
			// Unlike Case0, without parameter[2] the clone stays at its local offset under the
			// parent instead of moving to this AI.
			if(posFrom != null) {
				go.transform.position = posFrom.transform.position;
			}

			UnityAI loadAI = go.GetComponent<UnityAI>();
			if(loadAI != null) {
				loadAI.sceneNodeManage = unityAI.sceneNodeManage;
				switch(local) {
				case 0: break;
				case 1: loadAI.face = unityAI.face; break;
				case 2:
					if(unityAI.face == Face.FaceLeft) {
						loadAI.face = Face.FaceRight;
					}
					else {
						loadAI.face = Face.FaceLeft;
					}
					break;
				}
				
				if((bool)parameter[9]) {
					DataListValueOp(loadAI.userData, parameter, 10, 11, 12, loadAI);
				}
				
				if(go != null) {
					loadAI.UpdateTirggerBoxLastPos();
				}
			}
		}
	}

	/// <summary>
	/// Places the clone under the scene node manager with local values kept, and moves it to
	/// parameter[2] when given. It ignores the parenting and storage parameters 1, 4, 6, 7 and 8.
	/// </summary>
	private void Case2(UnityAI unityAI, DataList parameter) {
		GameObject original = (GameObject)parameter[0];
		GameObject posFrom = (GameObject)parameter[2];
		int local = (int)parameter[3];
		if(original) {
			GameObject go = GameObject.Instantiate(original);
			go.transform.SetParent(unityAI.sceneNodeManage.transform, false);

			if(posFrom != null) {
				go.transform.position = posFrom.transform.position;
			}
			
			UnityAI loadAI = go.GetComponent<UnityAI>();
			if(loadAI != null) {
				loadAI.sceneNodeManage = unityAI.sceneNodeManage;
				switch(local) {
				case 0: break;
				case 1: loadAI.face = unityAI.face; break;
				case 2:
					if(unityAI.face == Face.FaceLeft) {
						loadAI.face = Face.FaceRight;
					}
					else {
						loadAI.face = Face.FaceLeft;
					}
					break;
				}
				
				if((bool)parameter[9]) {
					DataListValueOp(loadAI.userData, parameter, 10, 11, 12, loadAI);
				}
				
				if(go != null) {
					loadAI.UpdateTirggerBoxLastPos();
				}
			}
		}
	}

	/// <summary>
	/// Places the clone under this AI with local values kept and does not move it afterward.
	/// </summary>
	private void Case3(UnityAI unityAI, DataList parameter) {
		GameObject original = (GameObject)parameter[0];
		int local = (int)parameter[3];
		if(original) {
			GameObject go = GameObject.Instantiate(original);
			go.transform.SetParent(unityAI.transform, false);
			
			UnityAI loadAI = go.GetComponent<UnityAI>();
			if(loadAI != null) {
				loadAI.sceneNodeManage = unityAI.sceneNodeManage;
				switch(local) {
				case 0: break;
				case 1: loadAI.face = unityAI.face; break;
				case 2:
					if(unityAI.face == Face.FaceLeft) {
						loadAI.face = Face.FaceRight;
					}
					else {
						loadAI.face = Face.FaceLeft;
					}
					break;
				}
				
				if((bool)parameter[9]) {
					DataListValueOp(loadAI.userData, parameter, 10, 11, 12, loadAI);
				}
				
				if(go != null) {
					loadAI.UpdateTirggerBoxLastPos();
				}
			}
		}
	}
}
