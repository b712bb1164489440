/*
 * Tracks TriggerBox components reported through ColliderEnter and ColliderExit, and every physics
 * step keeps their UnityAI from reaching up into this collider from below. Each box's collider
 * center is cast upward onto this collider from 10000 units beneath. When the hit point, shifted
 * by the gap between the AI's position and the box's top, is lower than the AI, the AI is moved
 * down to it. Destroyed boxes are pruned in the same pass, and Clear drops all of them.
 */
using UnityEngine;
using System.Collections.Generic;
public class OnSolidBlockDown : MonoBehaviour {

    private List<TriggerBox> _otherBox;
	void Awake () 
    {
        this._otherBox = new List<TriggerBox>();
        this._ray = new Ray(Vector3.zero, Vector3.down);
	}

    void Start()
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
                        // The ray starts far below and points up, so it meets this collider's
                        // bottom face.
                        position.y -= 10000.0f;
                        this._ray.origin = position;
                        this._ray.direction = Vector3.up;
                        RaycastHit raycastHit;
                        if (coi1.Raycast(this._ray, out raycastHit, float.MaxValue))
                        {
                            UnityAI unityAI = triggerBox.GetUnityAI();
                            if (unityAI != null)
                            {
                                // Example: AI at y 0 with its box top at y 1 gives space -1. A hit
                                // at y 0.8 gives adjustY -0.2, so the AI drops 0.2 and the box top
                                // meets the hit point.
                                float space = unityAI.transform.position.y - coi2.bounds.max.y;
                                float adjustY = raycastHit.point.y + space;
                                // Only ever lowers the AI.
                                if (adjustY < unityAI.transform.position.y)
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
                    // keeps indices valid after removal.
                    this._otherBox.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Adds the box once. Later enters for the same box are ignored.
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
