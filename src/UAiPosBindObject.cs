/*
 * Reparents the AI under the object in parameter 0. When parameter 1 is true, it also pins the AI
 * to that parent's origin with a PosBindObject helper.
 */
using UnityEngine;

public class UAiPosBindObject : UnityAIEvent
{
	public class PosBindObject : MonoBehaviour
	{
		public Transform _child;
		void Update(){
			if(_child!=null){
				// Resets the child's local position on every frame it has drifted, and removes
				// itself once the child is gone.
				if(_child.localPosition.x!=0||_child.localPosition.y!=0||_child.localPosition.z!=0){
					_child.localPosition = new Vector3(0,0,0);
				}
			}else{
				Destroy(this);
			}
		}
	}
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
		GameObject obj = (GameObject)parameter[0];
		bool localZero = (bool)parameter[1];
		if(obj!= null){
			Transform oldParent = unityAI.transform.parent;
			if(oldParent!=null){
				// Pins on the old parent that point at this AI are destroyed, so they do not keep
				// zeroing its local position under the new parent.
				foreach(PosBindObject old in oldParent.GetComponents<PosBindObject>()){
					if(old._child==unityAI.transform){
						UnityEngine.Object.Destroy(old);
					}
				}
			}
			// SetParent keeps the world position by default, so without a pin the AI does not jump
			// to the new parent.
			unityAI.transform.SetParent(obj.transform);
            if (localZero)
            {
                PosBindObject pos = obj.AddComponent<PosBindObject>();
                pos._child = unityAI.transform;
            }
		}
		
		return UAiEventState.ExitEvent;
	}
}
