/*
 * Shows the key bound to one keyboard action on a UI Text and, when the element is pressed,
 * listens for a new key to replace that action's first binding. While listening, label refresh and
 * InputAi are switched off. Listening ends when a key is accepted or after _waitTime real seconds,
 * and then both are restored.
 */
using UnityEngine;
using System.Collections;
using InControl;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PlayerInput;

public class PlayerInputRebindInput : MonoBehaviour, IPointerDownHandler {

	public Text 		_tex;
	public PlayerInput.InType 		_key;
	public float 		_waitTime = 5f;
	private bool 		dislableUpdateInfo = false;
	private float		_endTime;

	void Start(){
		UpdateInfo();
	}


	void Update(){
		UpdateInfo();
	}
	
	public void OnPointerDown( PointerEventData data ){
			StartCoroutine( StartInputScanDelayed() );
	}

	IEnumerator StartInputScanDelayed(){
			InputAi.disable = true;
		if(_tex!=null){
			_tex.text = "...";
		}
		dislableUpdateInfo = true;	
		// The new binding changes only the shared keyboard set in memory; nothing here calls
		// InputManage.Save.
		PlayerAction action = InputManage.Singleton._keyboardInput.GetPlayerAction( _key );
		action.ListenForBindingReplacing( action.GetFirstBinding(0) );
			
			_endTime = Time.realtimeSinceStartup + _waitTime;
			while (action.IsListeningForBinding) { 
				if( Time.realtimeSinceStartup > _endTime )
				{
					action.StopListeningForBinding();
					break;
				}
				yield return 0; 
			}
		InputAi.disable = false;
		dislableUpdateInfo = false;
		UpdateInfo();
	}
	
	void UpdateInfo(){
		if( dislableUpdateInfo )
		{
			return ;
		}
		PlayerAction action = InputManage.Singleton._keyboardInput.GetPlayerAction( _key );
		if(_tex!=null){
			_tex.text = action.GetFirstBinding(0).Control.Get(0).ToString();
		}
	}
}
