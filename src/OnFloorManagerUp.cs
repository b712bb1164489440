/*
 * Tracks TriggerBox components handed in through ColliderEnter and ColliderExit, and every physics
 * step acts on the UnityAI each one belongs to. First, when frictionScale is nonzero and this
 * object's own TriggerBox moved in x or z, each distinct AI whose box has a collider is dragged by
 * that movement times the scale. Then each box's collider is cast down onto this collider, and its
 * AI is raised so the box's bottom sits on the hit point if it was lower. Last, Suction shifts the
 * AIs along y and z by suctionScale. Destroyed boxes are dropped during the lifting pass.
 */
using UnityEngine;
using System.Collections.Generic;
public class OnFloorManagerUp : MonoBehaviour {
#region
    private List<TriggerBox> _otherBox;
	/// <summary>
	/// The list must exist before ColliderEnter or FixedUpdate use it. The ray's starting values
	/// are overwritten before every cast.
	/// </summary>
	void Awake () 
    {
        _otherBox = new List<TriggerBox>();
        _ray = new Ray(Vector3.zero, Vector3.down);
	}

    void Start()
    {
        
    }

    /// <summary>
    /// Static, so one list is shared by every OnFloorManagerUp. It only holds the AIs already
    /// dragged during the current pass, and it is cleared before and after that pass.
    /// </summary>
    private static List<UnityAI> _frictionCheck = new List<UnityAI>();

    /// <summary>
    /// Static and shared like _frictionCheck, but used by Suction. It is emptied at both ends of
    /// each call.
    /// </summary>
    private static List<UnityAI> _suctionCheck = new List<UnityAI>();

    /// <summary>
    /// Returns the live list, not a copy. TriggerBox.OnDisable reads and clears it through this
    /// property.
    /// </summary>
    public List<TriggerBox> triggerBoxList
    {
        get 
        {
            return this._otherBox;
        }
    }

    /// <summary>
    /// Checks this object first, then each parent up to the root, and returns the first UnityAI
    /// found or null.
    /// </summary>
    public UnityAI GetUnityAI()
    {
        UnityAI unityAI = this.GetComponent<UnityAI>();
        if (unityAI != null)
        {
            return unityAI;
        }
        Transform tr = transform;
        while (tr.parent != null)
        {
            unityAI = tr.parent.GetComponent<UnityAI>();
            if(unityAI != null)
            {
                return unityAI;
            }
            tr = tr.parent;
        }
        return unityAI;
    }

    /// <summary>
    /// True when this object's AI is listed by an OnFloorManagerRight or OnFloorManagerLeft on the
    /// same GameObject. False when there is no AI or neither of them lists it.
    /// </summary>
    private bool OnLeftAndRight()
    {
        UnityAI unityAI = this.GetUnityAI();
        if (unityAI != null)
        {
            OnFloorManagerRight floorManagerRight = this.GetComponent<OnFloorManagerRight>();
            if (floorManagerRight != null && floorManagerRight.hasUnityAI(unityAI))
            {
                return true;
            }
            OnFloorManagerLeft floorManagerLeft = this.GetComponent<OnFloorManagerLeft>();
            if (floorManagerLeft != null && floorManagerLeft.hasUnityAI(unityAI))
            {
                return true;
            }
        }
        return false;
    }

    private void FixedUpdate()
    {
        if (_otherBox.Count > 0)
        {
            // coi1 is this floor's own collider. The lifting pass casts only against it.
            Collider coi1 = this.GetComponent<Collider>();
            //Hit step.
            if (this._frictionScale != 0)
            {
                _frictionCheck.Clear();
                TriggerBox triggerBox = this.GetComponent<TriggerBox>();
                // moveFrom is this object's displacement since its previous physics step, as
                // computed in TriggerBox.FixedUpdate. Purely vertical movement skips the drag.
                Vector3 moveFrom = triggerBox.moveDirection;
                if (moveFrom.x != 0 || moveFrom.z != 0)
                {
                    for (int i = _otherBox.Count - 1; i > -1; i--)
                    {
                        TriggerBox is1 = _otherBox[i];
                        if (is1 != null)
                        {
                            UnityAI is1Ai = is1.GetUnityAI();
                            // An AI with several boxes on this floor is dragged only once per
                            // step. For example, moveFrom (0.2, 0, 0) with scale 1 adds 0.2 to its
                            // x.
                            if (is1Ai != null && _frictionCheck.Find(friction =>
                                {
                                    if (friction != null)
                                    {
                                        return is1Ai.Equals(friction);
                                    }
                                    return false;
                                }) == null)
                            {
                                _frictionCheck.Add(is1Ai);
                                Collider coi2 = is1.GetComponent<Collider>();
                                if (coi2 != null)
                                {
                                    is1Ai.transform.position = new Vector3(is1Ai.transform.position.x + moveFrom.x * this._frictionScale, is1Ai.transform.position.y, is1Ai.transform.position.z + moveFrom.z * this._frictionScale);
                                }
                            }
                        }
                    }
                }
                _frictionCheck.Clear();
            }
            //Hit step over.
            //Position step.
            for (int i = _otherBox.Count - 1; i > -1; i--)
            {
                TriggerBox triggerBox = _otherBox[i];
                if (triggerBox != null)
                {
                    Collider coi2 = triggerBox.GetComponent<Collider>();
                    if (coi2 != null)
                    {
                        Vector3 position = coi2.bounds.center;
                        // Starting 100000 units above the box's center lets the downward cast
                        // begin above this collider's top face, as long as that face lies within
                        // that height.
                        position.y += 100000.0f;
                        this._ray.origin = position;
                        this._ray.direction = Vector3.down;
                        RaycastHit raycastHit;
                        if (coi1.Raycast(this._ray, out raycastHit, float.MaxValue))
                        {
                            UnityAI unityAI = triggerBox.GetUnityAI();
                            if (unityAI != null)
                            {
                                // Example: AI at y 2 with its box bottom at y 1.5 gives space 0.5.
                                // A hit at y 3 then gives adjustY 3.5, so the AI rises and the box
                                // bottom meets the hit point.
                                float space = unityAI.transform.position.y - coi2.bounds.min.y;
                                float adjustY = raycastHit.point.y + space;
                                // Only ever raises the AI. An AI already higher stays where it is.
                                if (adjustY > unityAI.transform.position.y)
                                {
                                    unityAI.transform.position = new Vector3(unityAI.transform.position.x, adjustY, unityAI.transform.position.z);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Under Unity's overloaded ==, a destroyed TriggerBox compares equal to null,
                    // so it is pruned here. Walking the list backwards keeps RemoveAt from
                    // skipping the next item.
                    _otherBox.RemoveAt(i);
                }
            }
            //Position step over.
            this.Suction();
        }
    }

    /// <summary>
    /// Uses the same once-per-AI walk as the drag step, but runs only while this object moves
    /// downward or along z. It moves each AI by moveFrom.y and moveFrom.z times suctionScale and
    /// leaves x alone.
    /// </summary>
    private void Suction()
    {
        if (this._suctionScale != 0)
        {
            _suctionCheck.Clear();
            TriggerBox triggerBox = this.GetComponent<TriggerBox>();
            Vector3 moveFrom = triggerBox.moveDirection;
            if (moveFrom.y < 0 || moveFrom.z != 0)
            {
                for (int i = _otherBox.Count - 1; i > -1; i--)
                {
                    TriggerBox is1 = _otherBox[i];
                    if (is1 != null)
                    {
                        UnityAI is1Ai = is1.GetUnityAI();
                        if (is1Ai != null && _suctionCheck.Find(friction =>
                            {
                                if (friction != null)
                                {
                                    return is1Ai.Equals(friction);
                                }
                                return false;
                            }) == null)
                        {
                            _suctionCheck.Add(is1Ai);
                            Collider coi2 = is1.GetComponent<Collider>();
                            if (coi2 != null)
                            {
                                is1Ai.transform.position = new Vector3(is1Ai.transform.position.x, is1Ai.transform.position.y + moveFrom.y * this._suctionScale, is1Ai.transform.position.z + moveFrom.z * this._suctionScale);
                            }
                        }
                    }
                }
            }
            _suctionCheck.Clear();
        }
    }

    /// <summary>
    /// Adds the box only when it is not already listed, matching with Equals, so repeated enters
    /// keep a single entry.
    /// </summary>
    public void ColliderEnter(TriggerBox other)
    {
        int index = _otherBox.FindIndex(triggerBox =>
            {
                return other.Equals(triggerBox);
            });
        if (index < 0)
        {
            _otherBox.Add(other);
        }
    }

    /// <summary>
    /// True when the box is in the list, matched with Equals.
    /// </summary>
    public bool IsExist(TriggerBox other)
    {
        int index = _otherBox.FindIndex(triggerBox =>
            {
                return other.Equals(triggerBox);
            });
        if (index > -1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// List.Remove returns false when the box was not listed.
    /// </summary>
    public bool ColliderExit(TriggerBox other)
    {
        return _otherBox.Remove(other);
    }

	#endregion

    private Ray _ray;

    /// <summary>
    /// Zero turns the drag step off. Within this class it is set only through frictionScale.
    /// </summary>
    private float _frictionScale;

    public float frictionScale
    {
        get
        {
            return this._frictionScale;
        }
        set
        {
            this._frictionScale = value;
        }
    }

    /// <summary>
    /// Zero turns Suction off entirely.
    /// </summary>
    private float _suctionScale;

    public float suctionScale
    {
        get
        {
            return this._suctionScale;
        }
        set
        {
            this._suctionScale = value;
        }
    }
}
