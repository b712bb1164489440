/*
 * Turns Unity trigger enter, stay and exit events on this object into UnityAI.Trigger calls, and
 * records how far the object moved each physics step for the floor and block components. An event
 * fires for each enabled TriggerBox on the other collider that has the same _collideUserType and
 * shares a bit between this box's _useData[2] and its _useData[1]. Once such a pair fires with the
 * disable flags set, the two boxes register each other's colliders, so disabling one later sends
 * OnTriggerExit to the other. OnDisable also empties the floor managers on this object and resets
 * the ColliderBlockManager that Awake adds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TriggerBox : MonoBehaviour 
{
    [Serializable]
    public class TriggerItem
    {
        public bool                     _trigger    = false;    // 소스에서 이벤트를 실행하는지
        public ThreadDefine.Trigger     _triggerType;           // 트리거 조건
        public int                      _channel;               // 트리거와 핸들러의 경로, 공급자는 트리거 voter는 핸들러
    }
#region
    /// <summary>
    /// Each of these runs only when it is set and its _trigger is true. Its _triggerType and
    /// _channel are passed on to UnityAI.Trigger.
    /// </summary>
    public TriggerItem _triggerStay;
    public TriggerItem _triggerEnter;
    public TriggerItem _triggerExit;

    /// <summary>
    /// A nonzero value sends true in the CheckResistance slot of the trigger data.
    /// </summary>
    public int _checkResistance;

    public int _collideUserType;   // 트리거 소스의 타입

    /// <summary>
    /// Read by position: [0] is this box's resistance, [1] holds the flags other boxes test
    /// against, [2] holds the flags this box tests in others, and [3] is the check method.
    /// </summary>
    public DataList _useData;  

	public bool _collideTrigger;

    public int _checkMethod;
    public ThreadDefine.Trigger _triggerType;
    public int _channel;
    /// <summary>
    /// Either flag makes a firing pair register each other for disable checks.
    /// _myDisableTirggerExitEvent also routes the disable-time exit through OnTriggerExit.
    /// </summary>
    public bool _otherDisableOnTriggerExitToMe;
    public bool _myDisableTirggerExitEvent;
    public bool _skipSelfAi;

    /// <summary>
    /// _lastPos is the position at the previous FixedUpdate and is the base for _moveDirection.
    /// </summary>
    private Vector3 _lastPos;
    private Vector3 _previousFramePos;
    private Vector3 _moveDirection;

    /// <summary>
    /// Colliders to notify when this box is disabled. The list is created on first use.
    /// </summary>
    private List<Collider> _disableChecks;

    /// <summary>
    /// Above zero, stay events fire at most once per this many seconds.
    /// </summary>
    public float _checkTime = 0;

    public ColliderBlockManager blockManager
    {
        get { return this._colliderBlockManager; }
    }

    private ColliderBlockManager _colliderBlockManager;

    public float selfResistance
    {
        get
        {
            return (float)this._useData[0];
        }
    }

    /// <summary>
    /// The ColliderBlockManager is added here because OnEnable uses it, and Unity runs Awake first.
    /// _useData must already hold entries 0 and 3.
    /// </summary>
    public void Awake()
    {
        this._colliderBlockManager = this.gameObject.AddComponent<ColliderBlockManager>();
        this._colliderBlockManager.selfResistance = this.selfResistance;
        this.transform.tag = s_tga;
        this._checkMethod = (int)this._useData[3];
        this._lastPos = Vector3.zero;
    }

    /// <summary>
    /// Setting both saved positions to the current one stops the first moveDirection after
    /// re-enabling from spanning the time the object was off.
    /// </summary>
    private void OnEnable()
    {
        this._colliderBlockManager.Reset();
        this._lastPos = this.transform.position;
        this._previousFramePos = this._lastPos;
        this._moveDirection = Vector3.zero;
    }

    public void Start()
    {
        _previousFramePos = _lastPos;
        _lastPos = this.transform.position;
    }

    public void FixedUpdate()
    {
        // Example: moving from (1, 0, 0) to (1.2, 0, 0) between steps gives (0.2, 0, 0), which the
        // floor and block components use for drag and suction.
        this._moveDirection = this.transform.position - this._lastPos;
        this._previousFramePos = this._lastPos;
        this._lastPos = this.transform.position;
        this.blockManager.DisposeUpdate(this._moveDirection);
    }

    public Vector3 moveDirection
    {
        get
        {
            return this._moveDirection;
        }
    }

    public Vector3 PreviousFramePosition()
    {
        return this._previousFramePos;
    }

    /// <summary>
    /// Overwrites only the value returned by PreviousFramePosition, setting it to the current
    /// position. _lastPos and moveDirection are left unchanged.
    /// </summary>
    public void UpdateLastPos()
    {
        this._previousFramePos = this.transform.position;
    }

    public void AddOtherDisableCheck(Collider other)
    {
        if (this._disableChecks == null)
        {
            this._disableChecks = new List<Collider>();
        }
        // Matches with Equals and skips null entries, so each collider is listed once.
        int index = this._disableChecks.FindIndex(f =>
        {
            if (f != null)
            {
                return other.Equals(f);
            }
            return false;
        });
        if (index < 0)
        {
            this._disableChecks.Add(other);
        }
    }
#endregion

    private static string s_tga = "TB";

    private void OnTriggerEnter(Collider other)
    {
        if (this._checkTime > 0)
        {
            // Delays the first stay event by _checkTime plus a random 0 to 0.5 seconds.
            this._stayEndTime = Time.fixedTime + this._checkTime + UnityEngine.Random.Range(0.0f, 0.5f);
        }
        if (_triggerEnter != null && _triggerEnter._trigger)
            this.OnTriggerHandle(_triggerEnter, other, true);
    }

    private void OnTriggerStay(Collider other)
    {
        if (_triggerStay != null && _triggerStay._trigger)
        {
            if (this._checkTime > 0)
            {
                // Example: _checkTime 1 and an enter at 10 with jitter 0.3 give an end time of
                // 11.3. Stays before that return early. The stay at 11.3 runs and moves the end
                // time to 12.3.
                if (Time.fixedTime >= this._stayEndTime)
                {
                    this._stayEndTime = Time.fixedTime + this._checkTime;
                }
                else
                {
                    return;
                }
            }
            this.OnTriggerHandle(_triggerStay, other, false);
        }
    }

    private void OnDisable()
    {
        if (this._disableChecks != null && this._disableChecks.Count > 0)
        {
            Collider coi1 = this.GetComponent<Collider>();
            if (coi1 != null)
            {
                // The loop works on a copy because OnTriggerExit, called below, removes entries
                // from _disableChecks.
                Collider[] array = this._disableChecks.ToArray();
                this._disableChecks.Clear();
                for (int i = 0; i != array.Length; ++i)
                {
                    if (array[i] != null)
                    {
                        TriggerBox[] tbs = array[i].GetComponents<TriggerBox>();
#region 
                        for (int j = 0; j != tbs.Length; ++j)
                        {
                            TriggerBox tb = tbs[j];
                            // Only the first box on that collider with the same user type is
                            // handled, because the break ends the inner loop.
                            if (tb != null && tb._collideUserType == this._collideUserType)
                            {
                                Collider other = array[i];
                                if (this._myDisableTirggerExitEvent)
                                {
                                    this.OnTriggerExit(other.GetComponent<Collider>());
                                }
                                if (tb != null)
                                {
                                    //checkFlagSelf   : used field in other box,
                                    //checkFlagOther  : used field in my Box
                                    int checkFlagSelf = (int)tb._useData[2];
                                    int checkFlagOther = (int)this._useData[1];
                                    // Same bit test as OnTirggerBox, but seen from the other box's
                                    // side.
                                    if ((checkFlagSelf & checkFlagOther) != 0)
                                    {
                                        if (other != null)
                                        {
                                            // Skipped when the exit already went through
                                            // OnTriggerExit above, so the handler does not run
                                            // twice.
                                            if (!this._myDisableTirggerExitEvent && _triggerExit != null && _triggerExit._trigger)
                                                this.OnTriggerHandle(_triggerExit, other, false);
                                            // SendMessage calls OnTriggerExit, passing this
                                            // collider, on every script of the other object that
                                            // has one. DontRequireReceiver means no error when
                                            // none does.
                                            other.SendMessage("OnTriggerExit", coi1, SendMessageOptions.DontRequireReceiver);
                                        }
                                    }
                                }
                                break;
                            }
                        }
#endregion
                    }
                }
                this._disableChecks.Clear();
            }
        }

        // AIs standing on this object are told they are no longer on a floor, and then the list is
        // emptied.
        OnFloorManagerUp onFloorUp = this.GetComponent<OnFloorManagerUp>();
        if (onFloorUp != null)
        {
            List<TriggerBox> triggerBoxList = onFloorUp.triggerBoxList;
            if (triggerBoxList != null)
            {
                for (int j = 0; j != triggerBoxList.Count; ++j)
                {
                    TriggerBox triggerBox = triggerBoxList[j];
                    if (triggerBox != null)
                    {
                        UnityAI unityAI = triggerBox.GetUnityAI();
                        // Unity's bool conversion treats a destroyed UnityAI as false.
                        if (unityAI)
                        {
                            unityAI.SetOnFloor(false);
                        }
                    }
                }
                triggerBoxList.Clear();
            }
        }

        OnFloorManagerLeft onFloorLeft = this.GetComponent<OnFloorManagerLeft>();
        if (onFloorLeft != null)
        {
            onFloorLeft.Clear();
        }
        OnFloorManagerRight onFloorRight = this.GetComponent<OnFloorManagerRight>();
        if (onFloorRight != null)
        {
            onFloorRight.Clear();
        }
        OnFloorManagerDown onFloorDown = this.GetComponent<OnFloorManagerDown>();
        if(onFloorDown != null)
        {
            onFloorDown.Clear();
        }

        if (this._colliderBlockManager != null)
        {
            this._colliderBlockManager.Reset();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Removing the collider here keeps OnDisable from sending a second exit for a pair that
        // has already separated.
        if (this._disableChecks != null && this._disableChecks.Count > 0)
        {
            this._disableChecks.Remove(other);
        }
        if (_triggerExit != null && _triggerExit._trigger)
            this.OnTriggerHandle(_triggerExit, other, false);
    }

	public UnityAI GetUnityAI()
    {
        UnityAI unityAI = this.GetComponent<UnityAI>();
        // With _skipSelfAi set, this object's own UnityAI is passed over and the search goes up
        // through the parents.
        if (this._skipSelfAi == false && unityAI != null)
        {
            return unityAI;
        }
        Transform tr = transform;
        while (tr.parent != null)
        {
            unityAI = tr.parent.GetComponent<UnityAI>();
            if (unityAI != null)
            {
                return unityAI;
            }
            tr = tr.parent;
        }
        return unityAI;
    }

    private float _stayEndTime;

    private void OnTriggerHandle(TriggerItem triggerItem, Collider other, bool isEnter)
    {
        // Only this object's own UnityAI is cached. A parent's AI is looked up again on each call.
        if (this._unityAi == null)
        {
            this._unityAi = this.GetComponent<UnityAI>();
        }
        UnityAI unityAi = this._unityAi;
        // The parent's AI is used only when the other collider has a different parent, so boxes
        // under one parent do not trigger each other through it.
        if (unityAi == null && this.transform.parent != null && !this.transform.parent.Equals(other.transform.parent))
        {
            unityAi = this.transform.parent.GetComponent<UnityAI>();
        }
        if (unityAi == null)
        {
            return;
        }
        if (unityAi.IsRun == false)
        {
            return;
        }
        TriggerBox[] others = other.GetComponents<TriggerBox>();
        bool isCollider = false;
        // isCollider stays true if any one of the other's boxes accepted the event.
        for (int i = 0; i != others.Length; ++i)
        {
            if (others[i].enabled && this.OnTirggerBox(unityAi, triggerItem, others[i]))
            {
                isCollider = true;
            }
        }
        if (isCollider)
        {
            // Registration goes both ways: every TriggerBox on the other collider lists this
            // collider, and this box lists the other. Duplicates are ignored by
            // AddOtherDisableCheck.
            if (this._otherDisableOnTriggerExitToMe || this._myDisableTirggerExitEvent)
            {
                TriggerBox[] otherTriggerBoxes = other.GetComponents<TriggerBox>();
                for (int i = 0; i != otherTriggerBoxes.Length; ++i)
                {
                    TriggerBox tb = otherTriggerBoxes[i];
                    if (tb != null)
                    {
                        tb.AddOtherDisableCheck(this.gameObject.GetComponent<Collider>());
                    }
                    this.AddOtherDisableCheck(other);
                }
            }
        }
    }

    /// <summary>
    /// Slots of the DataList passed to UnityAI.Trigger.
    /// </summary>
    public enum ParameIndex : int
    {
        My = 0,
        Other,
        CheckResistance,
    }

    /// <summary>
    /// Returns true once UnityAI.Trigger has been called, which tells OnTriggerHandle to register
    /// the pair for disable checks.
    /// </summary>
    private bool OnTirggerBox(UnityAI unityAI, TriggerItem triggerItem, TriggerBox otherTriggerBox)
    {
        int checkFlagSelf = (int)this._useData[2];             //checkFlagSelf   : used field in "other" box
        int checkFlagOther = (int)otherTriggerBox._useData[1]; //checkFlagOther  : used field in "my" Box

        if (this._collideUserType != otherTriggerBox._collideUserType)
            return false;

        // Example: flags 0b0110 here and 0b0100 in the other box share bit 4, so the event fires.
        // 0b0010 against 0b0100 would share nothing and would not fire.
        if ((checkFlagSelf & checkFlagOther) == 0)
            return false;

        // A new DataList is built on every call, filled with both boxes and the resistance flag.
        DataList dataList = new DataList();
        dataList[(int)ParameIndex.Other] = otherTriggerBox;
        dataList[(int)ParameIndex.My] = this;
        dataList[(int)ParameIndex.CheckResistance] = (this._checkResistance == 0) ? false : true;
       
        unityAI.Trigger(GameEnum.TriggerSource.Collider, triggerItem._triggerType, triggerItem._channel, dataList);
        return true;
    }

    private UnityAI _unityAi;
}
