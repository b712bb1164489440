/*
 * Moves a selection through a graph of SelectMenuItem nodes linked by _up, _down, _left and
 * _right, starting at _root. Input arrives through Input or PushInput and must pass the disable
 * flag and a time lock; FindNext then turns it into a target item. FocusChange moves the _focus
 * frame to the target's _焦点, fires leave and enter triggers on the items' UnityAI components, and
 * moves _camera to the target's _摄像机位置, animated by the FocusChangePass coroutine. _current is
 * updated after FocusChange by the Change methods, the current setter and PushInput.
 * GetAllSelectMenuItem flattens the reachable graph so the selection can be read or set by index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class SelectMenu : MonoBehaviourInput
{
	public enum FINDDIR
	{
		Up,
		Down,
		Left,
		Right,
	}
	
	public Camera _camera;
	public SelectMenuItem _root;
	public Transform _focus;
	/// <summary>
	/// Multiplies elapsed time in FocusChangePass; larger values end the camera move sooner, and it
	/// must be above zero for an animated move ever to finish.
	/// </summary>
	public float _cameraChangeSpeed;
	/// <summary>
	/// When true, the frame is placed by copying RectTransform.anchoredPosition instead of world
	/// position; if _focus or the target's _焦点 lacks a RectTransform, the frame stays put.
	/// </summary>
	public bool _isRectTransform = false;
	/// <summary>
	/// Only read when _isRectTransform is true: adds the item's own anchoredPosition to its _焦点's,
	/// for a _焦点 that sits inside the item.
	/// </summary>
	public bool _isParentRectTransform = false;		//parent rect transform
	/// <summary>
	/// Seconds after an accepted PushInput during which further input is dropped.
	/// </summary>
	public float _lockInputTime;

	/// <summary>
	/// Gates Input only; calling PushInput directly bypasses it.
	/// </summary>
	public bool _responseInput = false;
	
	public SelectMenuItem[] _itemList;

	/// <summary>
	/// Checked before the time lock, so input blocked here does not renew the lock.
	/// </summary>
	bool _disableSelectInput;

	/// <summary>
	/// Selected item; stays null when _root is unset, and then FindNext returns null so directional
	/// input does nothing.
	/// </summary>
	SelectMenuItem _current;

	/// <summary>
	/// Time.time until which PushInput rejects input; it starts at 0, so the first input is
	/// accepted.
	/// </summary>
	float	_lockInputTimeEnd;
	
	/// <summary>
	/// Places the frame and snaps the camera on _root without firing item events, because last is
	/// null and triggerEvent is false; the root's enter trigger fires later in Start, which Unity
	/// runs after Awake.
	/// </summary>
	public void Awake()
	{
		if(_root != null){
			FocusChange(null, _root, true, false);
			_current = _root;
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

	void Start()
	{
		if(_current != null){
			var unityAI = _current.GetComponent<UnityAI>();
			if(unityAI){
				unityAI.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__焦点进入);
			}
		}
	}

	/// <summary>
	/// Fires leave on _current and enter on _root and moves the frame and camera to _root, but
	/// _current keeps its old value, so later navigation starts from the previous item.
	/// </summary>
	public void ReSelect()
	{
		FocusChange(_current, _root, true, true);
	}

	/// <summary>
	/// With last null, the camera snaps instead of animating and only the enter trigger fires.
	/// </summary>
	public void RefreshSelect()
	{
		FocusChange(null, _current, true, true);
	}

	public void ChangeSelect(SelectMenuItem target)
	{
		// With skipCourse true the camera jumps at once, though FocusChangePass still runs and
		// fires its start and end triggers.
		FocusChange(_current, target, true, true);
		_current = target;
	}
	
	public void ChangeSelectForGameObject(GameObject target){
		SelectMenuItem quest = target.GetComponent<SelectMenuItem>();
		// Does nothing when the GameObject has no SelectMenuItem.
		if(quest){
			FocusChange(_current, quest, true, true);
			_current = quest;
		}
	}

	/// <summary>
	/// Same move as ChangeSelect, but without the leave and enter triggers on the items.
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
			// Ignores null and the already-selected item; otherwise the camera move is animated
			// and the item triggers fire.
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
	/// Tests only the direct neighbour for being active and not _禁止选择; unlike FindNext it does not
	/// look past _跳过 items, so the two can disagree. The other three Have methods apply the same
	/// test in their own direction.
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

		// Example: with _lockInputTime 0.2 and an input accepted at 3.0 s, anything before 3.2 s
		// is dropped. The lock is renewed for every accepted code, including None, A and moves
		// that find no target.
		if(_lockInputTimeEnd > Time.time){		//锁定时间
			return;
		}
		_lockInputTimeEnd = Time.time + _lockInputTime;
		
		SelectMenuItem target = null;
		switch(inputCode)
		{
		case InputControlService.InputCode.Left:
			target = FindNext(_current, FINDDIR.Left);
			break;
		case InputControlService.InputCode.Right:
			target = FindNext(_current, FINDDIR.Right);
			break;
		case InputControlService.InputCode.Up:
			target = FindNext(_current, FINDDIR.Up);
			break;
		case InputControlService.InputCode.Down:
			target = FindNext(_current, FINDDIR.Down);
			break;
		
		case InputControlService.InputCode.None:
			break;
		// The click trigger fires on the menu's own UnityAI first, then on the current item's.
		case InputControlService.InputCode.A:
			var unityAI2 = this.GetComponent<UnityAI>();
			if(unityAI2 != null){
				unityAI2.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__点击);
			}
			var unityAI = _current.GetComponent<UnityAI>();
			if(unityAI != null){
				unityAI.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__点击);
			}
			break;
		}
		
		// Only a found target changes the selection; the menu-level focus-switch trigger fires
		// after the item triggers that FocusChange sends.
		if(target != null)
		{
			FocusChange(_current, target, false, true);
			_current = target;
			var unityAI = this.GetComponent<UnityAI>();
			if(unityAI){
				unityAI.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__焦点切换);
			}
		}
		
	}

	public void ButtionEffect() {
		var unityAI = this.GetComponent<UnityAI>();
		if(unityAI){
			unityAI.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__点击);
		}
	}

	/// <summary>
	/// Walks from current in one direction, passing over items marked _跳过, and returns the first
	/// item that is not skipped. It returns null at a missing link, at a hidden or _禁止选择 item even
	/// if a usable one lies beyond it, or on getting back to the start of a ring. Example: A.right
	/// = B (_跳过) and B.right = C gives C; with B.right = A instead, the walk reaches A and returns
	/// null.
	/// </summary>
	public SelectMenuItem FindNext(SelectMenuItem current, FINDDIR dir)
	{
		if(_current == null){
			return null;
		}
		//方式死循环
		SelectMenuItem first = current;
    
		while(true)
		{
			SelectMenuItem next = null;
			switch(dir)
			{
			case FINDDIR.Up://上
				next = current._up;
				break;
			case FINDDIR.Down://下
				next = current._down;
				break;
			case FINDDIR.Left://左
				next = current._left;
				break;
			case FINDDIR.Right://右
				next = current._right;
				break;
			}
			
			current = next;
			
			if(current == null)//无下一项
				break;
			
			if(first.Equals(current))//转了一圈
				return null;
			
			if(!current.gameObject.activeSelf)//隐藏
				return null;
				
			if(current._禁止选择)//禁止选择
				return null;
				
			if(!current._跳过){
				return current;//原来的结果
			}
		}
		
		return null;
	}

	/// <summary>
	/// Runs three independent steps: move the frame, fire the item triggers when triggerEvent is
	/// set, then move the camera. A null last means there is no previous position to animate from,
	/// so the camera snaps straight to the target and no camera start or end triggers fire.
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
						// Example: an item at (100, 50) with a _焦点 child at (10, -5) puts the
						// frame at (110, 45); z is dropped by the Vector2.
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
	/// Fires the camera-start trigger, moves the camera, then fires the camera-end trigger; with
	/// skipCourse the jump happens in the same frame.
	/// </summary>
	IEnumerator FocusChangePass(SelectMenuItem target, bool skipCourse) {
		var unityAI = this.GetComponent<UnityAI>();
		if(unityAI){
			unityAI.Trigger (GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._选择菜单__摄像机移动开始);
		}
		// Start, target and distance are read once, so moving _摄像机位置 during the animation is not
		// followed.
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
	            // Each frame adds the whole time since the start, so the steps grow. At speed 1
	            // with frames 0.1 s apart, passTime runs 0, 0.1, 0.3, 0.6, 1.0, 1.5; the first
	            // pass runs in the starting frame, so its delta is 0.
	            passTime += (Time.time - startTime) * _cameraChangeSpeed;
	            if( passTime >= 1.5f ) {passTime = 1.5f;}
				
				// Sine over 0 to 1.5 rad rises fast and then flattens, easing the camera out near
				// the end.
				float delta = (float)Math.Sin(passTime);

				newVector3.x = cameraStart.x + cameraDistance.x * delta;
				newVector3.y = cameraStart.y + cameraDistance.y * delta;
				newVector3.z = cameraStart.z + cameraDistance.z * delta;

				_camera.transform.position = newVector3;


			    // sin(1.5) is about 0.997, so the last step sets cameraTarget exactly rather than
			    // stopping just short.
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
	/// Depth-first from _root in the order up, down, left, right, listing each item once. The
	/// indices used by GetCurrentIndex and GetSelectMenuItemIndex follow this order, so relinking
	/// items changes them.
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
		// Rebuilds the whole list on each call; returns -1 when current is null or cannot be
		// reached from _root.
		List<SelectMenuItem> findResult = GetAllSelectMenuItem();
		
		for(int i=0;i!=findResult.Count;i++){
			if(findResult[i].Equals(current))
				return i;
		}
		return -1;
	}
	
	public SelectMenuItem GetSelectMenuItemIndex(int index) {
		List<SelectMenuItem> findResult = GetAllSelectMenuItem();

		// Returns null when index is at or past the item count.
		if(findResult.Count > index){
			return findResult[index];
		}
		return null;
	}
	
	private void getAllSelectMenuItem(ref List<SelectMenuItem> list, SelectMenuItem selectMenuItem)
	{
		// The linear Equals search stops ring links from recursing forever; its cost grows with
		// the square of the item count.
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
