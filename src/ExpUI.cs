/*
 * Shows the current hero's experience as a bar with a foreground fill, a lagging background fill
 * and a level label, and pins its panel to a target object. Each fixed step reads currExp, level
 * and nextExp from GameDataSave.currPlayerData. A rise animates the foreground up. A fall snaps
 * the foreground down and drains the background after a delay. _transformObj and _isRectTransform
 * must be set before Start, which destroys the object if the attribute is missing or the target
 * has the wrong type.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpUI : MonoBehaviour
{
    public Image _hpFillAmount;
    public Image _hpBgFillAmount;
    public Text _lv;
    public RectTransform _hpMovePanel;
    /// <summary>
    /// Target to follow, read as a RectTransform when _isRectTransform is set and as a Transform
    /// otherwise.
    /// </summary>
    [HideInInspector]
    public Object _transformObj;
    [HideInInspector]
    public bool _isRectTransform;
    [HideInInspector]
    public Vector3 _offset;
    [HideInInspector]
    public UnityAI _unityAi;
    /// <summary>
    /// Both speeds divide nextExp, so a value of 50 moves a fill by one fiftieth of the bar per
    /// fixed step.
    /// </summary>
    public float _decHpBgSpeed;
    public float _addHpSpeed;
    public float _decStartTime;

    /// <summary>
    /// Last exp value handled by FixedUpdate; -1 makes the first step see a change.
    /// </summary>
    private int _beforeHp = -1;
    private float _lastHp;
    private float _lastHpBg;
    private float _gbStartTime;
    private Vector3 _newPos;
    private Camera _uiCamera;
    private RectTransform _hpRectTransform;
    private bool _isAddHP;
    private bool _isDecHP;

    public RectTransform _hpSize;
    public float _width = 10f;

    int _lastLv = -1;

    void Start()
    {
        var attribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        
        if (attribute != null)
        {
            if (_hpSize != null)
            {
                _hpSize.sizeDelta = new Vector2(_width, _hpSize.sizeDelta.y);
            }

            _beforeHp = -1;
            _lastHp = attribute.attLevel.currExp;
            _lastHpBg = attribute.attLevel.currExp;
            _newPos = new Vector3();
            _uiCamera = Camera.main;

            if (_hpMovePanel != null)
            {
                _hpRectTransform = _hpMovePanel.GetComponent<RectTransform>();
            }
        }
        else
        {
            Destroy(gameObject);
        }

        if (_isRectTransform)
        {
            RectTransform t = _transformObj as RectTransform;
            if (t == null)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            Transform t = _transformObj as Transform;
            if (t == null)
            {
                Destroy(gameObject);
            }
        }

        if (attribute != null)
        {
            _lastLv = attribute.level;
        }
        else
        {
            _lastLv = 0;
            return;
        }

        _lv.text = (_lastLv + 1).ToString();
        // Runs one step at once so the fills, label and position are right before the first
        // physics tick.
        FixedUpdate();
    }

    void FixedUpdate()
    {
        var exp = 0;
        var lv = 1;

        var attribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        
        if (attribute != null)
        {
            exp = attribute.attLevel.currExp;
            lv = attribute.level;
        }
        else
        {
            exp = 0;
            lv = 1;
            return;
        }

        if (_lastLv != lv)
        {
            _lastLv = lv;
            _lv.text = (lv + 1).ToString();
            if (_unityAi != null)
            {
                _unityAi.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__角色升级, null);
            }
        }

        // Trace from Start: _lastHp already equals exp, so the first step adds one increment,
        // overshoots, clamps to exp and stops, which just sets the fill to exp / nextExp.
        if (_beforeHp != exp)
        {
            if (_beforeHp < exp)
            {
                _isAddHP = true;
            }

            if (_beforeHp > exp)
            {
                _isDecHP = true;
                _gbStartTime = Time.fixedTime + _decStartTime;
                // Max keeps the background at the highest value shown if a second loss arrives
                // while it is still draining.
                _lastHpBg = Mathf.Max(_lastHpBg, _beforeHp);
                _lastHp = exp;
                _hpFillAmount.fillAmount = _lastHp / attribute.attLevel.nextExp;
            }

            _beforeHp = exp;
        }

        if (_isAddHP)
        {
            // Example: nextExp 100, _addHpSpeed 50 and exp rising from 10 to 30 move the fill by 2
            // per step, finishing after 10 steps.
            _lastHp += attribute.attLevel.nextExp / _addHpSpeed;
            if (exp <= _lastHp)
            {
                _lastHp = exp;
                _isAddHP = false;
            }

            _hpFillAmount.fillAmount = _lastHp / attribute.attLevel.nextExp;
        }

        if (_isDecHP)
        {
            if (_gbStartTime < Time.fixedTime)
                _lastHpBg -= attribute.attLevel.nextExp / _decHpBgSpeed;

            if (_lastHpBg <= exp)
            {
                _lastHpBg = exp;
                _isDecHP = false;
            }

            _hpBgFillAmount.fillAmount = _lastHpBg / attribute.attLevel.nextExp;
        }

        if (_hpRectTransform != null)
        {
            if (_isRectTransform)
            {
                RectTransform t = _transformObj as RectTransform;
                _newPos.x = t.anchoredPosition.x + _offset.x;
                _newPos.y = t.anchoredPosition.y + _offset.y;

                _hpRectTransform.anchoredPosition = _newPos;
            }
            else
            {
                Transform t = _transformObj as Transform;
                _newPos.x = t.position.x + _offset.x;
                _newPos.y = t.position.y + _offset.y;
                _newPos.z = t.position.z + _offset.z;

                // World targets are projected to screen space with the Camera.main captured in
                // Start; with no camera the raw world position plus offset is used.
                if (_uiCamera)
                {
                    _newPos = _uiCamera.WorldToScreenPoint(_newPos);
                }
                _hpRectTransform.position = _newPos;
            }
        }
    }
}
