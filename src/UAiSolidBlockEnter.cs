/*
 * Works out from which side an object entered a solid block and hands the contact to the block's
 * matching side component. FirstUpdate takes the block and the entering object as TriggerBox
 * values from groupParameter, probes one move step ahead of the entering collider's center, and
 * classifies that point against the block's collider. If that side's bit is set in slot 0, it
 * finds or adds the side component on the block and calls its ColliderEnter with the entering
 * object.
 */
using UnityEngine;

public class UAiSolidBlockEnter : UnityAIEvent {
    public enum ParameIndex {
        My = 0,
        Other = 1,
    }

    /// <summary>
    /// One ray is shared by every instance and reused for each probe.
    /// </summary>
    static Ray s_ray;
    /// <summary>
    /// Classifies checkPos with rays tested only against floorCollider. When a downward ray from
    /// far above and an upward ray from far below both hit, the collider lies on the vertical line
    /// through the point and the nearer surface decides; otherwise horizontal rays from the point
    /// itself are tried, left first.
    /// </summary>
    GameEnum.Direction GetSolidBlockDir(Collider floorCollider, Vector3 checkPos) {
        //上、下
        Vector3 pos = checkPos;
        pos.y += 10000.0f;
        s_ray.origin = pos;
        s_ray.direction = -Vector3.up;

        RaycastHit deownHit;
        GameEnum.Direction dir = GameEnum.Direction.Up;
        if(floorCollider.Raycast(s_ray, out deownHit, float.MaxValue)) {
            pos.y = checkPos.y;
            pos.y -= 10000.0f;
            s_ray.origin = pos;
            s_ray.direction = Vector3.up;

            RaycastHit upHit;
            if(floorCollider.Raycast(s_ray, out upHit, float.MaxValue)) {
                // Example: a top hit at y 5, a bottom hit at y 0 and a point at y 4 give distances
                // 1 and 4, so Up; equal distances also give Up.
                if(Mathf.Abs(checkPos.y - deownHit.point.y) <= Mathf.Abs(checkPos.y - upHit.point.y)) {
                    dir = GameEnum.Direction.Up;
                } else {
                    dir = GameEnum.Direction.Down;
                }
                return dir;
            }
        }

        pos = checkPos;
        s_ray.origin = pos;

        s_ray.direction = -Vector3.right;

        RaycastHit leftHit;
        // A hit on the leftward ray returns Right, a hit on the rightward ray returns Left, and no
        // hit returns None.
        if(floorCollider.Raycast(s_ray, out leftHit, float.MaxValue)) {
            return GameEnum.Direction.Right;
        }

        //右
        s_ray.direction = Vector3.right;
        RaycastHit rightHit;
        if(floorCollider.Raycast(s_ray, out rightHit, float.MaxValue)) {
            return GameEnum.Direction.Left;
        }

        //不在地形
        return GameEnum.Direction.None;
    }

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        TriggerBox selfPos = (UnityEngine.Object)groupParameter[(int)ParameIndex.My] as TriggerBox;
        TriggerBox otherPos = (UnityEngine.Object)groupParameter[(int)ParameIndex.Other] as TriggerBox;

        Collider selfCollider = selfPos.GetComponent<Collider>();

        //障碍物
        Collider otherCollider = otherPos.GetComponent<Collider>();
        // The probe point is the entering collider's center moved forward by one moveDirection
        // step, so it is classified by where the object is heading.
        Vector3 checkPos = otherCollider.bounds.center;

        //向前一个位置check
        checkPos.x += otherPos.moveDirection.x;
        checkPos.y += otherPos.moveDirection.y;
        checkPos.z += otherPos.moveDirection.z;

        GameEnum.Direction dir = GetSolidBlockDir(selfCollider, checkPos);
        switch(dir) {
            //up
            case GameEnum.Direction.Up:
                // Slot 0 is a bit mask of enabled sides; a direction whose bit is clear is
                // ignored.
                if(((int)parameter[0] & (int)GameEnum.SetSolidFlag.Up) != 0) {
                    var cmp = selfPos.GetComponent<OnSolidBlockUp>();
                    // frictionScale from slot 1 is set only when the component is first added; an
                    // existing component keeps its value.
                    if(cmp == null) {
                        cmp = selfPos.gameObject.AddComponent<OnSolidBlockUp>();
                        cmp.frictionScale = parameter[1];
                    }

                    // The entering object's UnityAI, when it has one, is marked as on the floor
                    // before the contact is passed on.
                    var selfAi = otherPos.GetUnityAI();
                    if(selfAi != null) {
                        selfAi.SetOnFloor(true);
                    }

                    cmp.ColliderEnter(otherPos);
                }
                break;

            //down
            case GameEnum.Direction.Down:
                if(((int)parameter[0] & (int)GameEnum.SetSolidFlag.Down) != 0) {
                    var cmp = selfPos.GetComponent<OnSolidBlockDown>();
                    if(cmp == null) {
                        cmp = selfPos.gameObject.AddComponent<OnSolidBlockDown>();
                    }
                    cmp.ColliderEnter(otherPos);
                }
                break;

            //left
            case GameEnum.Direction.Left:
                // Left and Right each need their own bit in slot 0, as Up and Down do.
                if((((int)parameter[0] & (int)GameEnum.SetSolidFlag.Left) != 0)
                    && (((int)parameter[0] | (int)GameEnum.SetSolidFlag.Down) != 0)) {
                    var cmp = selfPos.GetComponent<OnSolidBlockLeft>();
                    if(cmp == null) {
                        cmp = selfPos.gameObject.AddComponent<OnSolidBlockLeft>();
                    }
                    cmp.ColliderEnter(otherPos);
                }
                break;

            //right
            case GameEnum.Direction.Right:
                if((((int)parameter[0] & (int)GameEnum.SetSolidFlag.Right) != 0)
                    && (((int)parameter[0] | (int)GameEnum.SetSolidFlag.Down) != 0)) {
                    var cmp = selfPos.GetComponent<OnSolidBlockRight>();
                    if(cmp == null) {
                        cmp = selfPos.gameObject.AddComponent<OnSolidBlockRight>();
                    }
                    cmp.ColliderEnter(otherPos);
                }
                break;
        }

        // The event ends in this single call for every direction, None included.
        return UAiEventState.ExitEvent;
    }
}
