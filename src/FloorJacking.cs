/*
 * Lifts queued box colliders so their bottom meets the top of this object's BoxCollider.
 * AddJacking queues a collider, and the next FixedUpdate measures the gap from this collider's
 * bounds max y to the queued one's bounds min y. It moves the queued collider's parent transform
 * by that gap, or its own transform when it has no parent, then empties the queue, so each queued
 * collider is adjusted once.
 */
using UnityEngine;

public class FloorJacking : MonoBehaviour
{
    /// <summary>
    /// ジャッキン対象
    /// </summary>
    private System.Collections.Generic.List<BoxCollider> _jackins;

    private void Awake()
    {
        // Created in Awake, so calling AddJacking before this component wakes would throw.
        _jackins = new System.Collections.Generic.List<BoxCollider>();
    }

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {

    }

    private void FixedUpdate()
    {
        if (_jackins.Count > 0)
        {
            // Needs a BoxCollider on this same GameObject.
            BoxCollider thisCollider = this.GetComponent<BoxCollider>();
            var jackins = _jackins;
            foreach (var collider in jackins)
            {
                if (collider != null)
                {
                    // A positive gap lifts and a negative one lowers: top y 2.0 and bottom y 1.5
                    // give 0.5, raising the object by 0.5.
                    float jackHeight = thisCollider.bounds.max.y - collider.bounds.min.y;
                    if (collider.transform.parent != null)
                    {
                        var orgX = collider.transform.parent.position.x;
                        var orgY = collider.transform.parent.position.y + jackHeight;
                        var orgZ = collider.transform.parent.position.z;
                        if (collider.transform.parent.position.x != orgX ||
                            collider.transform.parent.position.y != orgY ||
                            collider.transform.parent.position.z != orgZ)
                        {
                            collider.transform.parent.position =
                                new Vector3(orgX, orgY, orgZ);

                        }
                    }
                    else
                    {
                        var orgX = collider.transform.position.x;
                        var orgY = collider.transform.position.y + jackHeight;
                        var orgZ = collider.transform.position.z;
                        if (collider.transform.position.x != orgX ||
                            collider.transform.position.y != orgY ||
                            collider.transform.position.z != orgZ)
                        {
                            collider.transform.position =
                                new Vector3(orgX, orgY, orgZ);

                        }

                    }
                }

            }
            _jackins.Clear();

        }
    }

    public void AddJacking(BoxCollider collider)
    {
        // There is no duplicate check, so a collider queued twice in one step is processed twice.
        _jackins.Add(collider);
    }
}
