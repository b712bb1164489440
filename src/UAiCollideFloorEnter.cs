/*
 * Handles a trigger box entering a floor box. It works out which side of the floor the other box
 * came from and records the box in a per-side OnFloorManager component on the floor. FirstUpdate
 * arranges the pair so tbMy belongs to this unityAI and serves as the floor, and skips pairs a
 * manager already holds. It then classifies the approach from the other box's previous-frame
 * position using ray casts against the floor collider. Up always goes through OnFloorEnter, which
 * marks the arriving UnityAI as on the floor. Down, Left and Right feed their own managers
 * depending on bit flags in parameter[0], and count as landings only when their enable flags are
 * set. The event always exits after one step.
 */
using UnityEngine;

/// <summary>
/// 角色碰撞地板进入事件
/// </summary>
public class UAiCollideFloorEnter : UnityAIEvent
{
    public enum ParameIndex
    {
        My = 0,
        Other,
    }

    public UAiCollideFloorEnter()
    {
    }

    /// <summary>
    /// For each side, takes the closest point on the bounds to otherPos pushed far along that axis,
    /// then returns the side whose point is nearest. Ties keep the earlier side in the order Up,
    /// Down, Right, Left.
    /// </summary>
    private GameEnum.Direction GetColliderFloorPreviousDirOld(Collider floorCollider, Vector3 otherPos)
    {
        Vector3 tempPos = otherPos;
        // With y at float.MaxValue, ClosestPointOnBounds clamps onto the top face below otherPos's
        // x and z.
        tempPos.y = float.MaxValue;
        Vector3 vUp = floorCollider.ClosestPointOnBounds(tempPos);

        tempPos.y = float.MinValue;
        Vector3 vDown = floorCollider.ClosestPointOnBounds(tempPos);

        tempPos.y = otherPos.y;
        tempPos.x = float.MinValue;
        Vector3 vLeft = floorCollider.ClosestPointOnBounds(tempPos);

        tempPos.x = float.MaxValue;
        Vector3 vRight = floorCollider.ClosestPointOnBounds(tempPos);

        GameEnum.Direction res = GameEnum.Direction.Up;
        float distance = Mathf.Abs(Vector3.Distance(otherPos, vUp));

        float distance2 = Mathf.Abs(Vector3.Distance(otherPos, vDown));
        if (distance2 < distance)
        {
            distance = distance2;
            res = GameEnum.Direction.Down;
        }

        distance2 = Mathf.Abs(Vector3.Distance(otherPos, vRight));
        if (distance2 < distance)
        {
            distance = distance2;
            res = GameEnum.Direction.Right;
        }

        distance2 = Mathf.Abs(Vector3.Distance(otherPos, vLeft));
        if (distance2 < distance)
        {
            res = GameEnum.Direction.Left;
        }

        return res;
    }

    //旧的接口有问题，所以只好自己写个绕过这个接口
    private static Ray s_ray = new Ray();
    /// <summary>
    /// Casts down from 10000 units above and up from 10000 units below previousPos. If both hit, it
    /// picks Up or Down by which face is nearer in y. For example, a floor spanning y 0 to 1 with
    /// previous y 1.2 gives 0.2 against 1.2, so Up.
    /// </summary>
    private GameEnum.Direction GetColliderFloorPreviousDir(Collider floorCollider, Vector3 previousPos)
    {
        Vector3 tempPos = previousPos;
        tempPos.y += 10000;
        s_ray.origin = tempPos;
        s_ray.direction = Vector3.down;

        RaycastHit hitInfo;
        GameEnum.Direction res = GameEnum.Direction.Up;
        if (floorCollider.Raycast(s_ray, out hitInfo, float.MaxValue))
        {
            tempPos.y = previousPos.y;
            tempPos.y -= 10000;
            s_ray.origin = tempPos;
            s_ray.direction = Vector3.up;

            RaycastHit hitInfo2;
            if (floorCollider.Raycast(s_ray, out hitInfo2, float.MaxValue))
            {
                // Equal distances resolve to Up.
                if (Mathf.Abs(previousPos.y - hitInfo.point.y) <= Mathf.Abs(previousPos.y - hitInfo2.point.y))
                {
                    res = GameEnum.Direction.Up;
                }
                else
                {
                    res = GameEnum.Direction.Down;
                }
                return res;
            }
        }
        // The vertical rays missed, so previousPos lies outside the floor's footprint and
        // horizontal rays are cast at its own height. A leftward hit means the floor is to the
        // left, so the box approached from the Right side.
        tempPos = previousPos;
        s_ray.origin = tempPos;
        s_ray.direction = Vector3.left;

        RaycastHit hitInfo3;
        if (floorCollider.Raycast(s_ray, out hitInfo3, float.MaxValue))
        {
            return GameEnum.Direction.Right;
        }

        s_ray.direction = Vector3.right;
        RaycastHit hitInfo4;
        if (floorCollider.Raycast(s_ray, out hitInfo4, float.MaxValue))
        {
            return GameEnum.Direction.Left;
        }

        // If no ray hits, the default Up is returned.
        return res;
    }

    /// <summary>
    /// Parameter layout: [0] side flags, [1] friction scale, [2] to [4] left, right and down
    /// enable, [5] suction scale.
    /// </summary>
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        bool leftEnable = (bool)parameter[2];
        bool rightEnable = (bool)parameter[3];
        bool downEnable = (bool)parameter[4];

        TriggerBox tbMy = (Object)groupParameter[(object)TriggerBox.ParameIndex.My] as TriggerBox;
        if (tbMy == null)
        {
            return UAiEventState.ExitEvent;
        }

        TriggerBox tbOther;
        // If tbMy is not this unit's box, the two entries are swapped, so tbMy always belongs to
        // unityAI and acts as the floor.
        if (unityAI.Equals(tbMy.GetUnityAI()))
        {
            tbOther = (Object)groupParameter[(object)TriggerBox.ParameIndex.Other] as TriggerBox;
        }
        else
        {
            tbOther = tbMy;
            tbMy = (Object)groupParameter[(object)TriggerBox.ParameIndex.Other] as TriggerBox;
        }

        // A box already held by a manager is not entered a second time.
        if (IsExist(tbMy, tbOther))
        {
            return UAiEventState.ExitEvent;
        }

        Collider floorCollider = tbMy.GetComponent<Collider>();
        // The previous frame position is used so the direction reflects where the box was before
        // it overlapped.
        Vector3 previousPos = tbOther.PreviousFramePosition();

        GameEnum.Direction dir = GetColliderFloorPreviousDir(floorCollider, previousPos);
        switch (dir)
        {
            case GameEnum.Direction.Up:
                OnFloorEnter(tbMy, tbOther, (float)parameter[1], (float)parameter[5]);
                break;
            case GameEnum.Direction.Down:
                // Bit 0 enables tracking by the Down manager.
                if (((int)parameter[0] & 1) != 0)
                {
                    OnFloorManagerDown downManager = tbMy.GetComponent<OnFloorManagerDown>();

                    if (downManager == null)
                    {
                        downManager = tbMy.gameObject.AddComponent<OnFloorManagerDown>();
                    }
                    downManager.ColliderEnter(tbOther);
                }

                // downEnable additionally treats contact from below as standing on the floor.
                if (downEnable)
                {
                    OnFloorEnter(tbMy, tbOther, (float)parameter[1], (float)parameter[5]);
                }
                break;
            case GameEnum.Direction.Left:
                // Left needs bits 1 and 0 together. For example, flags 3 tracks the box, while
                // flags 2 alone does not.
                if (((int)parameter[0] & 2) != 0 &&
                    ((int)parameter[0] & 1) != 0)
                {
                    OnFloorManagerLeft leftManager = tbMy.GetComponent<OnFloorManagerLeft>();

                    if (leftManager == null)
                    {
                        leftManager = tbMy.gameObject.AddComponent<OnFloorManagerLeft>();
                    }
                    leftManager.ColliderEnter(tbOther);
                }

                if (leftEnable)
                {
                    OnFloorEnter(tbMy, tbOther, (float)parameter[1], (float)parameter[5]);
                }
                break;
            case GameEnum.Direction.Right:
                // Right needs bits 2 and 0 together, for example flags 5.
                if (((int)parameter[0] & 4) != 0 &&
                    ((int)parameter[0] & 1) != 0)
                {
                    OnFloorManagerRight rightManager = tbMy.GetComponent<OnFloorManagerRight>();

                    if (rightManager == null)
                    {
                        rightManager = tbMy.gameObject.AddComponent<OnFloorManagerRight>();
                    }

                    rightManager.ColliderEnter(tbOther);
                }

                if (rightEnable)
                {
                    OnFloorEnter(tbMy, tbOther, (float)parameter[1], (float)parameter[5]);
                }
                break;
        }

        return UAiEventState.ExitEvent;
    }

    /// <summary>
    /// The scales are applied only when the Up manager is first created; later entries with other
    /// scales leave the first values in place.
    /// </summary>
    private void OnFloorEnter(TriggerBox my, TriggerBox other, float frictionScale, float suctionScale)
    {
        OnFloorManagerUp enterManager = my.GetComponent<OnFloorManagerUp>();

        if (enterManager == null)
        {
            enterManager = my.gameObject.AddComponent<OnFloorManagerUp>();
            enterManager.frictionScale = frictionScale;
            enterManager.suctionScale = suctionScale;
        }

        UnityAI targetUnityAI = other.GetUnityAI();
        if (targetUnityAI != null)
        {
            targetUnityAI.SetOnFloor(true);
        }

        enterManager.ColliderEnter(other);
    }
    //判断是否存在
    public bool IsExist(TriggerBox my, TriggerBox other)
    {
        // Only the first manager component present is asked, in the order Up, Down, Left, Right.
        // For example, if an Up manager exists but does not hold other, the result is false even
        // when a Down manager holds it.
        OnFloorManagerUp enterManager = my.GetComponent<OnFloorManagerUp>();
        if (enterManager != null)
        {
            if (enterManager.IsExist(other))
            {
                return true;
            }
        }
        else
        {
            OnFloorManagerDown downManager = my.GetComponent<OnFloorManagerDown>();
            if (downManager != null)
            {
                if (downManager.IsExist(other))
                {
                    return true;
                }
            }
            else
            {
                OnFloorManagerLeft leftManager = my.GetComponent<OnFloorManagerLeft>();
                if (leftManager != null)
                {
                    if (leftManager.IsExist(other))
                    {
                        return true;
                    }
                }
                else
                {
                    OnFloorManagerRight rightManager = my.GetComponent<OnFloorManagerRight>();
                    if (rightManager != null)
                    {
                        if (rightManager.IsExist(other))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
}
