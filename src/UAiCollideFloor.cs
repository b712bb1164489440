/*
 * Settles a moving trigger box onto a floor trigger box by pushing it up to the floor's top. Boxes
 * moving upward are skipped. A box lands if its bottom was above the floor top last frame, or if
 * it sinks no deeper than a tolerance. A landing box has its UnityAI marked as on the floor, is
 * raised by the overlap (through its parent transform if it has one), and is registered with a
 * FloorJacking component on the floor. The event always exits after one step.
 */
using UnityEngine;

/// <summary>
/// 碰撞地板事件
/// </summary>
public class UAiCollideFloor : UnityAIEvent
{
    /// <summary>
    /// Indices into groupParameter: My is the floor's own box and Other is the box that moves onto
    /// it.
    /// </summary>
    public enum ParameIndex
    {
        My = 0,
        Other,
    }

    public UAiCollideFloor()
    {
    }

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        TriggerBox bodyTriggerBox = (Object)groupParameter[(int)ParameIndex.My] as TriggerBox;
        TriggerBox triggerBox = (Object)groupParameter[(int)ParameIndex.Other] as TriggerBox;

        // A positive y direction means the box is rising, for example jumping up through the
        // floor's underside, so it is not pushed.
        if (triggerBox != null && 0 < triggerBox.moveDirection.y)
        {
            return UAiEventState.ExitEvent;
        }

        if (triggerBox == null || bodyTriggerBox == null)
        {
            return UAiEventState.ExitEvent;
        }

        bool jackingDeal = false;
        BoxCollider moveCollider = triggerBox.GetComponent<BoxCollider>();
        BoxCollider floorCollider = bodyTriggerBox.GetComponent<BoxCollider>();

        Vector3 lastPos = triggerBox.PreviousFramePosition();
        // Previous minus current, so y is positive when the box moved down this frame.
        Vector3 deltaPos = lastPos - triggerBox.transform.position;
        float moveDistanceY = deltaPos.y;

        // Adding the downward move to the current bottom gives last frame's bottom. For example,
        // floor top 0, bottom now -0.2, moved down 0.3 gives 0.1 > 0, so the box came from above.
        if (moveCollider.bounds.min.y + moveDistanceY > floorCollider.bounds.max.y)
        {
            jackingDeal = true;
        }
        else
        {
            //移动collider对象，直接触到地板
            float deltaAbsY = floorCollider.bounds.max.y - moveCollider.bounds.min.y;
            // Otherwise the box lands only if it has sunk at most parameter[0] + 0.5 below the
            // top. For example, 0.2 allows up to 0.7 units.
            if (deltaAbsY <= (float)parameter[(int)UAiCollideFloor.ParameIndex.My] + 0.5f)
            {
                jackingDeal = true;
            }
        }

        if (jackingDeal)
        {
            //设置unityAi为在地板上
            UnityAI unityAi = triggerBox.GetUnityAI();
            if (null != unityAi)
            {
                unityAi.SetOnFloor(true);
            }
            
            //算出需要偏移的地方
            float deltaAbsY = floorCollider.bounds.max.y - moveCollider.bounds.min.y;

            //设置顶起组件
            FloorJacking floorJacking = floorCollider.GetComponent<FloorJacking>();
            if (floorJacking == null)
            {
                floorJacking = floorCollider.gameObject.AddComponent<FloorJacking>();
            }

            //顶起
            if (moveCollider.transform.parent != null)
            {
                //这里的bug说明，在unity5下，单位移动不到0.1坐标值也会有改变
                float posx = (float)(moveCollider.transform.parent.position.x);
                // Moving the parent by the overlap carries the collider with it, so the collider's
                // bottom ends level with the floor top.
                float posy = (float)(moveCollider.transform.parent.position.y + deltaAbsY);
                float posz = (float)(moveCollider.transform.parent.position.z);
                // The position is written only when some component changes, so a zero overlap
                // assigns nothing.
                if ((float)moveCollider.transform.parent.position.x != posx
                || ((float)moveCollider.transform.parent.position.y != posy)
                || ((float)moveCollider.transform.parent.position.z != posz))
                {
                    moveCollider.transform.parent.position = new Vector3(posx, posy, posz);
                }
            }
            else
            {
                //这里的bug说明，在unity5下，单位移动不到0.1坐标值也会有改变
                float posx = (float)(moveCollider.transform.position.x);
                // Without a parent, the collider's own transform is raised by the same overlap.
                float posy = (float)(moveCollider.transform.position.y + deltaAbsY);
                float posz = (float)(moveCollider.transform.position.z);
                if ((float)moveCollider.transform.position.x != posx
                || ((float)moveCollider.transform.position.y != posy)
                || ((float)moveCollider.transform.position.z != posz))
                {
                    moveCollider.transform.position = new Vector3(posx, posy, posz);
                }
            }
            // The collider is registered with the floor's FloorJacking only after it has been
            // moved.
            floorJacking.AddJacking(moveCollider);
        }

        return UAiEventState.ExitEvent;
    }
}
