/*
 * Moves a selection over SelectMenuItem nodes linked by _up, _down, _left and _right; each
 * direction goes only to the direct neighbour of _current, after a Have method checks that it is
 * active and not _禁止选择, and _跳过 plays no part. Input, InputLeft and InputRight pass the
 * _responseInput gate into PushInput, which applies the disable flag and the time lock, calls
 * FocusChange, then stores the new _current and fires the menu's focus-switch trigger. FocusChange
 * places the _focus frame, fires leave and enter triggers on the items' UnityAI, and hands camera
 * motion to FocusChangePass. Awake and Start fire their own init and start triggers without
 * placing the frame or camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class SelectMenu2 : MonoBehaviourInput
{
	public Camera _camera;
	public SelectMenuItem _root;
	public Transform _focus;
	/// <summary>
	/// Scales elapsed time in FocusChangePass; it must be above zero for an animated move to
	/// finish.
	/// </summary>
	public float _cameraChangeSpeed;
	/// <summary>
	/// When true, the frame is placed by anchoredPosition; _isParentRectTransform then adds the
	/// item's own offset to its _焦点's.
	/// </summary>
	public bool _isRectTransform = false;
	public bool _isParentRectTransform = false;		//parent rect transform
	/// <summary>
	/// Seconds of input lock after each accepted PushInput.
	/// </summary>
	public float _lockInputTime;

	/// <summary>
	/// Gates Input, InputLeft and InputRight; calling PushInput directly bypasses it.
	/// </summary>
	public bool _responseInput = false;
	
	public SelectMenuItem[] _itemList;

	/// <summary>
	/// Checked before the time lock, so input blocked here does not renew the lock.
	/// </summary>
	bool _disableSelectInput;

	SelectMenuItem _current;

	float	_lockInputTimeEnd;
	
	/// <summary>
	/// Only stores _root and fires the init trigger on it; the frame and camera are not placed
	/// until a later selection or RefreshSelect.
	/// </summary>
	void Awake()
	{
		if(_root != null){
			_current = _root;

			var unityAI = _root.GetComponent<UnityAI>();
			if(unityAI){
				unityAI.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__初始化事件);
			}
		}
	}

	public bool disableInput
	{
		get{
			return _disableSelectInput;
		}
		set{
			_disableSelectInput = value;
		}
	}

	/// <summary>
	/// Runs after every Awake, so the start trigger goes to whatever is current by then.
	/// </summary>
	void Start() {
		if(_current != null){
			var unityAI = _current.GetComponent<UnityAI>();
			if(unityAI){
				unityAI.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__开始事件);
			}
		}
	}

	/// <summary>
	/// Fires leave on _current and enter on _root and moves the frame to _root, but _current keeps
	/// its old value.
	/// </summary>
	public void ReSelect()
	{
		FocusChange(_current, _root, true, true);
	}

	/// <summary>
	/// With last null, only the enter trigger fires on _current.
	/// </summary>
	public void RefreshSelect()
	{
		FocusChange(null, _current, true, true);
	}
	
	public void ChangeSelect(SelectMenuItem target)
	{
		// skipCourse true asks FocusChangePass for an immediate camera jump.
		FocusChange(_current, target, true, true);
		_current = target;
	}

	/// <summary>
	/// Same move as ChangeSelect, but without the item triggers.
	/// </summary>
	public void ChangeSelectNoEvent(SelectMenuItem target)
	{
		FocusChange(_current, target, true, false);
		_current = target;
	}

	public SelectMenuItem current
	{
		get{
			return _current;
		}
		set{
			// Ignores null and the already-selected item; otherwise the camera move is animated.
			if(value != null && current != value){
				FocusChange(_current, value, false, true);
				_current = value;
			}
		}
	}

	public override void Input(InputControlService.InputCode inputCode)
	{
		if(_responseInput){
			PushInput(inputCode);
		}
	}

	/// <summary>
	/// Single-direction entry points, gated by _responseInput like Input.
	/// </summary>
	public void InputLeft()
	{
		if(_responseInput){
			PushInput(InputControlService.InputCode.Left);
		}
	}

	public void InputRight()
	{
		if(_responseInput){
			PushInput(InputControlService.InputCode.Right);
		}
	}

	/// <summary>
	/// Used by PushInput as the move condition. HaveRightSelect, HaveUpSelect and HaveDownSelect
	/// apply the same test to their own links.
	/// </summary>
	public bool HaveLeftSelect()
	{
        if (_current != null && _current._left != null && _current._left.gameObject.activeSelf && !_current._left._禁止选择)
        {
            return true;
        }
		return false;
	}

	public bool HaveRightSelect()
	{
        if (_current != null && _current._right != null && _current._right.gameObject.activeSelf && !_current._right._禁止选择)
        {
            return true;
        }
		return false;
	}

	public bool HaveUpSelect()
	{
        if (_current != null && _current._up != null && _current._up.gameObject.activeSelf && !_current._up._禁止选择)
        {
            return true;
        }
		return false;
	}

	public bool HaveDownSelect()
	{
        if (_current != null && _current._down != null && _current._down.gameObject.activeSelf && !_current._down._禁止选择)
        {
            return true;
        }
		return false;
	}

	public void PushInput(InputControlService.InputCode inputCode)
	{
		if(_disableSelectInput){
			return;
		}
		
		// Example: with _lockInputTime 0.25 and an input accepted at 10.0 s, input is blocked
		// until 10.25 s; moves refused by a Have check still renew the lock.
		if(_lockInputTimeEnd > Time.time){		//锁定时间
			return;
		}
		_lockInputTimeEnd = Time.time + _lockInputTime;
		

		switch(inputCode)
		{
		case InputControlService.InputCode.Left:
			if(HaveLeftSelect())
			{
				// FocusChange runs before _current changes, so it receives the old item as last
				// for its leave trigger.
				FocusChange(_current, _current._left, false, true);
				_current = _current._left;
				var unityAI = this.GetComponent<UnityAI>();
				if(unityAI){
					unityAI.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__焦点切换);
				}
			}
			break;
		case InputControlService.InputCode.Right:
			if(HaveRightSelect())
			{
				FocusChange(_current, _current._right, false, true);
				_current = _current._right;
				var unityAI = this.GetComponent<UnityAI>();
				if(unityAI){
					unityAI.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__焦点切换);
				}
			}
			break;
		case InputControlService.InputCode.Up:
			if(HaveUpSelect())
			{
				FocusChange(_current, _current._up, false, true);
				_current = _current._up;
				var unityAI = this.GetComponent<UnityAI>();
				if(unityAI){
					unityAI.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__焦点切换);
				}
			}
			break;
		case InputControlService.InputCode.Down:
			if(HaveDownSelect()){
				FocusChange(_current, _current._down, false, true);
				_current = _current._down;
				var unityAI = this.GetComponent<UnityAI>();
				if(unityAI){
					unityAI.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__焦点切换);
				}
			}
			break;

		case InputControlService.InputCode.None:
			break;
		// The click trigger fires on the menu's own UnityAI first, then on the current item's.
		case InputControlService.InputCode.A:
			var unityAI2 = this.GetComponent<UnityAI>();
			if(unityAI2 != null){
				unityAI2.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__点击);
			}
			var unityAI3 = _current.GetComponent<UnityAI>();
			if(unityAI3 != null){
				unityAI3.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__点击);
			}
			break;
		default:
			break;
		}

	}

	public void ButtionEffect() {
		var unityAI = this.GetComponent<UnityAI>();
		if(unityAI){
			unityAI.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__点击);
		}
	}

	/// <summary>
	/// Moves the frame to target._焦点, fires leave on last and enter on target when triggerEvent is
	/// set, then starts the camera move toward target._摄像机位置.
	/// </summary>
	public void FocusChange(SelectMenuItem last, SelectMenuItem target, bool skipCourse, bool triggerEvent)
	{
		//框
		if(_focus != null && target != null && target._焦点 != null)
		{
			if(!_isRectTransform)
			{
				_focus.position = target._焦点.position;
			}
			else
			{
				RectTransform focusRectTransform = _focus.GetComponent<RectTransform>();
				RectTransform targetRectTransform = target._焦点.GetComponent<RectTransform>();
				if(focusRectTransform != null && targetRectTransform != null)
				{
					if(_isParentRectTransform)
					{
						// Example: an item at (-40, 20) with _焦点 at (0, 30) puts the frame at
						// (-40, 50); z is dropped.
						Vector3 parentPos = target.GetComponent<RectTransform>().anchoredPosition;
						Vector3 selfPos = targetRectTransform.anchoredPosition;
						Vector3 targetPos = new Vector3(parentPos.x + selfPos.x, parentPos.y + selfPos.y, selfPos.z);
						focusRectTransform.anchoredPosition = new Vector2(targetPos.x, targetPos.y);
					}
					else
					{
						focusRectTransform.anchoredPosition = targetRectTransform.anchoredPosition;
					}
				}
			}
		}
		
		if(triggerEvent){
			if(last != null){
				UnityAI unityAI = last.GetComponent<UnityAI>();
				if(unityAI){
					unityAI.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__焦点离开);
				}
			}
			
			if(target != null){
				UnityAI unityAI = target.GetComponent<UnityAI>();
				if(unityAI){
					unityAI.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__焦点进入);
				}
			}
		}
		last = target;
		//摄像机
		if(_camera != null && target._摄像机位置 != null){
			if(last == null){
				_camera.transform.position = target._摄像机位置.position;
			}
			else{
				StartCoroutine(FocusChangePass(target, skipCourse));
			}
		}
	}
	
	#region coroutine
	/// <summary>
	/// Fires camera start, moves the camera, then fires camera end; with skipCourse the jump
	/// happens in the same frame.
	/// </summary>
	IEnumerator FocusChangePass(SelectMenuItem target, bool skipCourse) {
		var unityAI = this.GetComponent<UnityAI>();
		if(unityAI){
			unityAI.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__摄像机移动开始);
		}
		Vector3 cameraStart = _camera.transform.position;
		Vector3 cameraTarget = target._摄像机位置.position;
		
		float passTime = 0f;
		float startTime = Time.time;
		
		Vector3 cameraDistance = target._摄像机位置.position - cameraStart;
		Vector3 newVector3;
		
		if(skipCourse){
			_camera.transform.position = cameraTarget;
		}
		else{
			while(true) {
	            // Each frame adds the whole elapsed time, so the steps grow. At speed 2 with
	            // frames 0.1 s apart, passTime runs 0, 0.2, 0.6, 1.2, then caps at 1.5.
	            passTime += (Time.time - startTime) * _cameraChangeSpeed;
	            if( passTime >= 1.5f ) {passTime = 1.5f;}
				
				// Sine over 0 to 1.5 rad eases the camera out; sin(1.5) is about 0.997, so the
				// final step sets cameraTarget exactly.
				float delta = (float)Math.Sin(passTime);

				newVector3.x = cameraStart.x + cameraDistance.x * delta;
				newVector3.y = cameraStart.y + cameraDistance.y * delta;
				newVector3.z = cameraStart.z + cameraDistance.z * delta;

				_camera.transform.position = newVector3;


			    if( passTime >= 1.5f ) {
					newVector3.x = cameraTarget.x;
					newVector3.y = cameraTarget.y;
					newVector3.z = cameraTarget.z;
					_camera.transform.position = newVector3;
				    break;
			    }
	            yield return new WaitForEndOfFrame();
		    }
		}
		if(unityAI){
			unityAI.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__摄像机移动结束);
		}
	}
	#endregion
	

	/// <summary>
	/// Depth-first from _root in the order up, down, left, right, listing each item once; the index
	/// methods depend on this order.
	/// </summary>
	public List<SelectMenuItem> GetAllSelectMenuItem()
	{
		List<SelectMenuItem> findResult = new List<SelectMenuItem>();
		if(_root != null){
			getAllSelectMenuItem(ref findResult, _root);
		}
		
		return findResult;
	}
	
	//获得当前选择
	public int GetCurrentIndex() {
		// Rebuilds the list on each call; returns -1 when current is null or cannot be reached.
		List<SelectMenuItem> findResult = GetAllSelectMenuItem();
		
		for(int i=0;i!=findResult.Count;i++){
			if(findResult[i].Equals(current))
				return i;
		}
		return -1;
	}
	
	public SelectMenuItem GetSelectMenuItemForIndex(int index) {
		List<SelectMenuItem> findResult = GetAllSelectMenuItem();
		
		// Returns null when index is at or past the item count.
		if(findResult.Count > index){
			return findResult[index];
		}
		return null;
	}
	
	private void getAllSelectMenuItem(ref List<SelectMenuItem> list, SelectMenuItem selectMenuItem)
	{
		// The linear Equals search keeps ring links from recursing forever.
		if(list.FindIndex (delegate(SelectMenuItem f){
				return f.Equals(selectMenuItem);
		})==-1){
			list.Add(selectMenuItem);
			if(selectMenuItem._up != null){
				getAllSelectMenuItem(ref list, selectMenuItem._up);
			}
			
			if(selectMenuItem._down != null){
				getAllSelectMenuItem(ref list, selectMenuItem._down);
			}
			
			if(selectMenuItem._left != null){
				getAllSelectMenuItem(ref list, selectMenuItem._left);
			}
			
			if(selectMenuItem._right != null){
				getAllSelectMenuItem(ref list, selectMenuItem._right);
			}
		}
	}
}
