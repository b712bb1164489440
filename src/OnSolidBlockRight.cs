/*
 * Tracks TriggerBox components reported through ColliderEnter and ColliderExit, and every physics
 * step keeps their UnityAI from pushing into this collider from the +x side. Each box's collider
 * center is cast along -x from 10000 units to the right and hits this collider's face nearest +x.
 * If placing the box's min x on that point means a larger x for the AI, the AI is moved there.
 * Destroyed boxes are pruned in the same pass.
 */
using UnityEngine;
using System.Collections.Generic;
public class OnSolidBlockRight : MonoBehaviour {
    private List<TriggerBox> _otherBox;
    void Awake()
    {
        _otherBox = new List<TriggerBox>();
        _ray = new Ray(Vector3.zero, Vector3.down);
    }
	void Start () 
    {
	}

    private void FixedUpdate()
    {
        if (this._otherBox.Count > 0)
        {
            Collider coi1 = this.GetComponent<Collider>();
            for (int i = this._otherBox.Count - 1; i > -1; i--)
            {
                TriggerBox triggerBox = this._otherBox[i];
                if (triggerBox != null)
                {
                    Collider coi2 = triggerBox.GetComponent<Collider>();
                    if (coi2 != null)
                    {
                        Vector3 position = coi2.bounds.center;
                        position.x += 10000.0f;
                        this._ray.origin = position;
                        this._ray.direction = Vector3.left;
                        RaycastHit raycastHit;
                        if (coi1.Raycast(this._ray, out raycastHit, float.MaxValue))
                        {
                            UnityAI unityAI = triggerBox.GetUnityAI();
                            if (unityAI != null)
                            {
                                // Example: AI at x 0 with its box's min x at -0.5 gives space 0.5.
                                // A hit at x 0.1 gives adjustX 0.6, which is above 0, so the AI
                                // moves out to 0.6.
                                float space = unityAI.transform.position.x - coi2.bounds.min.x;
                                float adjustX = raycastHit.point.x + space;
                                // Only ever moves the AI toward +x.
                                if (adjustX > unityAI.transform.position.x)
                                {
                                    unityAI.transform.position = new Vector3(adjustX, unityAI.transform.position.y, unityAI.transform.position.z);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Destroyed boxes compare equal to null and are removed while walking
                    // backwards.
                    this._otherBox.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Adds the box once, matching with Equals.
    /// </summary>
    public void ColliderEnter(TriggerBox other)
    {
        int index = this._otherBox.FindIndex(triggerBox =>
        {
            return other.Equals(triggerBox);
        });
        if (index < 0)
        {
            this._otherBox.Add(other);
        }
    }

    public bool ColliderExit(TriggerBox other)
    {
        return this._otherBox.Remove(other);
    }

    public void Clear()
    {
        this._otherBox.Clear();
    }

    private Ray _ray;
}
