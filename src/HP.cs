/*
 * Draws a two-layer health bar for one UnityAI and keeps it pinned to a target. SetUnityAI and
 * _transformObj must be set before Start runs. Start destroys the bar if the AI is missing or
 * dead, or if the target's type does not match _isRectTransform. On each Update a heal grows the
 * front fill step by step. A loss snaps the front fill down and, after a delay, drains the back
 * fill toward it. Update also moves the bar and pushes bottle count and hero level to an
 * HpInfoLink when they change.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using KopiLua;	

public class Hp : SceneNodeMonoBehaviour
{
	public Image _hpFillAmount;
	public Image _hpBgFillAmount;
	public RectTransform _hpMovePanel;
	
	[HideInInspector]
	public UnityAI _unityAiHp;
	[HideInInspector]
	public UnityEngine.Object _transformObj;
	[HideInInspector]
	public bool _isRectTransform;
	[HideInInspector]
	public Vector3 _offset;

	/// <summary>
	/// _decHpBgSpeed is HP points per frame, _addHpSpeed a fraction of max HP per frame, _startTime
	/// the delay before draining.
	/// </summary>
	public float _decHpBgSpeed;
	public float _addHpSpeed;
	public float _startTime;
    public float _hpScale = 1f;
	
	private int _maxHp;
	
	/// <summary>
	/// HP values currently drawn by the front and back fills, which lag the real HP while
	/// animating.
	/// </summary>
	private float _lastHp;
	private float _lastHpBg;
	private float _gbStartTime;
	
	/// <summary>
	/// SetUnityAI resets this to 0, so the next Update sees the current HP as a heal.
	/// </summary>
	private int _beforeHp;
	private Vector3 _newPos;
	private Camera _uiCamera;
	private RectTransform _hpRectTransform;
	private bool _isAddHP = false;
	private bool _isDecHP = false;

    public RectTransform _hpSize;
    public bool _disableScale;
	public float _fixupWidth;
	private int lastLv = -1;
	private int lastBag = -1;
	private HpInfoLink _hpInfoLink;
	private GameDataSave.HeroAttribute _heroAttribute;
	private void Start()
	{
		_heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
		if(_unityAiHp != null && _unityAiHp.HP > 0){
			_hpFillAmount.fillAmount = (float)_unityAiHp.HP/_unityAiHp.maxHP;
			_hpBgFillAmount.fillAmount = (float)_unityAiHp.HP/_unityAiHp.maxHP;
			_newPos = new Vector3();
			_uiCamera = Camera.main;
			if(_hpMovePanel != null){ 
				_hpRectTransform = _hpMovePanel.GetComponent<RectTransform>();
			}
		}else{
			// Destroy is deferred to the end of the frame, so the rest of Start still runs.
			Destroy(gameObject);
		}
		
		if(_isRectTransform){
			RectTransform rectTransform = _transformObj as RectTransform;
			if(rectTransform == null){
				Destroy(gameObject);
			}
		}else{
			Transform transform 	= _transformObj as Transform;
			if(transform == null){
				Destroy(gameObject);
			}
		}

		_hpInfoLink = GetComponent<HpInfoLink>();
	}
	
	private void Update()
	{
		int newHP = 0;
		if(_unityAiHp == null){
			newHP = 0;
			_lastHp = 0;
			_lastHpBg = 0;
			_hpFillAmount.fillAmount = 0;
			Destroy(gameObject);
			return;
		}else{
			newHP = _unityAiHp.HP;	
		}
		
		if(_beforeHp != newHP){
			if(_beforeHp < newHP){
				_isAddHP = true;
			}
			if(_beforeHp > newHP){
				_isDecHP = true;
				// Example: hp 80 to 50 with _decHpBgSpeed 2: after the delay the back fill shows
				// 78, 76, … and stops at 50.
				_gbStartTime = sceneNodeTime + _startTime;
				_lastHp = (float)newHP;
				_hpFillAmount.fillAmount = (float)_lastHp/_unityAiHp.maxHP;
			}
			
			_beforeHp = newHP;
		}
		
		if(_isAddHP){
			// Example: maxHP 100, _addHpSpeed 0.01, heal 40 to 60: the fill goes 41, 42, … and
			// clamps at 60 after 20 frames.
			_lastHp += (float)_unityAiHp.maxHP*_addHpSpeed;
			if((float)newHP <= _lastHp){
				_lastHp = (float)newHP;
				_isAddHP = false;
			}
			_hpFillAmount.fillAmount = (float)_lastHp/_unityAiHp.maxHP;
		}
		if(_isDecHP){
			if(_gbStartTime < sceneNodeTime){
				_lastHpBg -= _decHpBgSpeed;
			}
			if(_lastHpBg <= (float)newHP){
				_lastHpBg = (float)newHP;
				_isDecHP = false;
			}
			_hpBgFillAmount.fillAmount = (float)_lastHpBg/_unityAiHp.maxHP;
		}

		// A RectTransform target is followed in anchored UI space; a Transform target is projected
		// to screen space through the main camera, if any.
		if(_hpRectTransform != null){
			if(_isRectTransform){
				RectTransform rectTransform 	= _transformObj as RectTransform;
				_newPos.x = rectTransform.anchoredPosition.x + _offset.x;
				_newPos.y = rectTransform.anchoredPosition.y + _offset.y;
				_hpRectTransform.anchoredPosition = _newPos;
			}else{
				Transform transform 	= _transformObj as Transform;
				_newPos.x = transform.position.x + _offset.x;
				_newPos.y = transform.position.y + _offset.y;
				_newPos.z = transform.position.z + _offset.z;
				if(_uiCamera){
					_newPos = _uiCamera.WorldToScreenPoint(_newPos);
				}
				_hpRectTransform.position = _newPos;
			}
		}

		if (sceneNodeManage.scenePlayer != null) {
			PlayerAi ai = sceneNodeManage.scenePlayer as PlayerAi;
			if(ai){
				// The player's userData[4] is the bottle count, forwarded only on change.
				if(lastBag != (int)ai.userData[4]){
					lastBag = (int)ai.userData[4];
					if(_hpInfoLink != null){
						_hpInfoLink.SetBottle(lastBag);
					}
				}
			}
		}

		if(_heroAttribute != null && sceneNodeManage.scenePlayer != null && lastLv != _heroAttribute.level && lastLv != _heroAttribute.level){
			lastLv = _heroAttribute.level;
			if(_hpInfoLink != null){
				_hpInfoLink.SetLv(lastLv);
			}
		}
	}
	
	public void SetUnityAI(UnityAI unityAI)
	{
		if(unityAI == null){
			return;
		}
		_unityAiHp = unityAI;
        _maxHp = _unityAiHp.maxHP;

		// A nonzero _fixupWidth fixes the width; otherwise width = maxHP × _hpScale (120 × 1.5 =
		// 180) unless scaling is disabled.
		if(_fixupWidth == 0f){
	        if (!_disableScale && _hpSize != null) {
	            _hpSize.sizeDelta = new Vector2(_maxHp * _hpScale, _hpSize.sizeDelta.y);
	        }
		}else{
			_hpSize.sizeDelta = new Vector2(_fixupWidth, _hpSize.sizeDelta.y);
		}

		_beforeHp = 0;
		_lastHp = (float)unityAI.HP;
		_lastHpBg = (float)unityAI.HP;

		if(_hpFillAmount){
			_hpFillAmount.fillAmount = (float)_unityAiHp.HP/_unityAiHp.maxHP;
		}
		if(_hpBgFillAmount){
			_hpBgFillAmount.fillAmount = (float)_unityAiHp.HP/_unityAiHp.maxHP;
		}
	}
}
