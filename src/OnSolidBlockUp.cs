/*
 * Tracks TriggerBox components reported through ColliderEnter and ColliderExit, and every physics
 * step carries and supports the UnityAI they belong to. When frictionScale is nonzero and this
 * object's own TriggerBox moved in x or z, each distinct AI whose box has a collider is shifted by
 * that movement times the scale, so it rides along. Then each box's collider center is cast down
 * onto this collider from 10000 units above. The AI is raised so the box bottom sits on the hit
 * point whenever it was lower. Destroyed boxes are dropped during that second pass.
 */
using UnityEngine;
using System.Collections.Generic;
public class OnSolidBlockUp : MonoBehaviour {

    private List<TriggerBox> _otherBox;

    void Awake()
    {
        this._otherBox = new List<TriggerBox>();
        this._ray = new Ray(Vector3.zero, Vector3.down);
    }

    void Start()
    {

    }

    /// <summary>
    /// Static, so one list is shared by all OnSolidBlockUp instances. It only records the AIs
    /// already shifted in the current pass, so an AI with several boxes here moves once.
    /// </summary>
    private static List<UnityAI> _frictionCheck = new List<UnityAI>();

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public List<TriggerBox> colliderList
    {
        get
        {
            return this._otherBox;
        }
    }

    private void FixedUpdate()
    {
        if (this._otherBox.Count > 0)
        {
            Collider coi1 = this.GetComponent<Collider>();
            //Hit step.
            if (this._frictionScale != 0)
            {
                _frictionCheck.Clear();
                TriggerBox triggerBox = this.GetComponent<TriggerBox>();
                // moveFrom is this object's displacement since its previous physics step, taken
                // from its own TriggerBox, which must be on the same GameObject.
                Vector3 moveFrom = triggerBox.moveDirection;
                if (moveFrom.x != 0 || moveFrom.z != 0)
                {
                    for (int i = _otherBox.Count - 1; i > -1; i--)
                    {
                        TriggerBox is1 = _otherBox[i];
                        if (is1 != null)
                        {
                            UnityAI is1Ai = is1.GetUnityAI();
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
                                    // Example: moveFrom (0, 0, -0.1) with scale 2 moves the AI by
                                    // -0.2 in z and leaves x and y unchanged.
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
                        // Starting high above the box's center makes the downward cast meet this
                        // collider's top face.
                        position.y += 10000.0f;
                        this._ray.origin = position;
                        this._ray.direction = Vector3.down;
                        RaycastHit raycastHit;
                        if (coi1.Raycast(this._ray, out raycastHit, float.MaxValue))
                        {
                            UnityAI unityAI = triggerBox.GetUnityAI();
                            if (unityAI != null)
                            {
                                // Example: AI at y 1 with its box bottom at y 0.6 gives space 0.4.
                                // A hit at y 2 gives adjustY 2.4, so the AI rises. An AI already
                                // above that stays put.
                                float space = unityAI.transform.position.y - coi2.bounds.min.y;
                                float adjustY = raycastHit.point.y + space;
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
                    // Destroyed boxes compare equal to null and are removed. The backward loop
                    // keeps later indices valid.
                    _otherBox.RemoveAt(i);
                }
            }
            //Position step over.
        }
    }

    /// <summary>
    /// Adds the box only if no listed entry Equals it.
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

    public bool ColliderExit(TriggerBox other)
    {
        return _otherBox.Remove(other);
    }

    private Ray _ray;

    /// <summary>
    /// Zero turns the carry step off.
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
}
