/*
 * Pushes the other box's parent along X until its collider sits flush against self's collider, on
 * the side where its centre already is; self is never moved. Self's X movement decides whether
 * anything happens, and only when self is still does the other's X movement decide. Equal centres,
 * or neither box moving in X, leave both boxes where they are.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
///  位置重叠
/// </summary>
public class UAiCollideBlockOld : UnityAIEvent
{
    public enum ParameIndex
    {
        My,             // 触发盒
        Other,          // 另外一方触发盒
    }
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        TriggerBox self_trigger = (UnityEngine.Object)groupParameter[0] as TriggerBox;
        TriggerBox other_trigger = (UnityEngine.Object)groupParameter[1] as TriggerBox;
        if (other_trigger == null || self_trigger == null)
        {
            return UAiEventState.ExitEvent;
        }
        BoxCollider otherCollider = other_trigger.GetComponent<BoxCollider>();
        BoxCollider selfCollider = self_trigger.GetComponent<BoxCollider>();

        // When self moves in X, other is placed flush on its current side: its max against self's
        // min if it lies left, its min against self's max if it lies right.
        if (self_trigger.moveDirection.x != 0)
		{
			if (self_trigger.moveDirection.x < 0)
			{
				if (selfCollider.bounds.center.x > otherCollider.bounds.center.x)
				{
					SetParentPosForBoundsMax(otherCollider, selfCollider.bounds.min.x);
				}
				else if (selfCollider.bounds.center.x < otherCollider.bounds.center.x)
				{
					SetParentPosForBoundsMin(otherCollider, selfCollider.bounds.max.x);
				}
			}
			if (self_trigger.moveDirection.x > 0)
			{
				if (selfCollider.bounds.center.x < otherCollider.bounds.center.x)
				{
					SetParentPosForBoundsMin(otherCollider, selfCollider.bounds.max.x);
				}
				else if (selfCollider.bounds.center.x > otherCollider.bounds.center.x)
				{
					SetParentPosForBoundsMax(otherCollider, selfCollider.bounds.min.x);
				}
			}
		}
		else
		{
			// With self still in X, only the other's own X movement triggers the push, with the
			// same side rule.
			if (other_trigger.moveDirection.x < 0)
			{
				if (otherCollider.bounds.center.x > selfCollider.bounds.center.x)
				{
					SetParentPosForBoundsMin(otherCollider, selfCollider.bounds.max.x);
				}
				else if (otherCollider.bounds.center.x < selfCollider.bounds.center.x)
				{
					SetParentPosForBoundsMax(otherCollider, selfCollider.bounds.min.x);
				}
			}
			if (other_trigger.moveDirection.x > 0)
			{
				if (otherCollider.bounds.center.x < selfCollider.bounds.center.x)
				{
					SetParentPosForBoundsMax(otherCollider, selfCollider.bounds.min.x);
				}
				else if (otherCollider.bounds.center.x > selfCollider.bounds.center.x)
				{
					SetParentPosForBoundsMin(otherCollider, selfCollider.bounds.max.x);
				}
			}
		}
        return UAiEventState.ExitEvent;
    }

    /// <summary>
    /// Shifts the parent by the gap, assuming the collider moves with its parent. For example,
    /// bounds max 5 and x 4 give a shift of −1. There is no effect without a parent.
    /// </summary>
    private void SetParentPosForBoundsMax(BoxCollider collider, float x)
    {
        if (collider.transform.parent == null)
        {
            return;
        }
        float skewX = x - collider.bounds.max.x;
        Vector3 posVec = new Vector3();
        posVec.x = collider.transform.parent.position.x + skewX;
        posVec.y = collider.transform.parent.position.y;
        posVec.z = collider.transform.parent.position.z;
        collider.transform.parent.position = posVec;
    }

    /// <summary>
    /// Mirror of the method above, aligning bounds min instead: min 2 and x 3 shift the parent +1.
    /// </summary>
    private void SetParentPosForBoundsMin(BoxCollider collider, float x)
    {
        if (collider.transform.parent == null)
        {
            return;
        }
        float skewX = x - collider.bounds.min.x;
        Vector3 posVec = new Vector3();
        posVec.x = collider.transform.parent.position.x + skewX;
        posVec.y = collider.transform.parent.position.y;
        posVec.z = collider.transform.parent.position.z;
        collider.transform.parent.position = posVec;
    }
}
