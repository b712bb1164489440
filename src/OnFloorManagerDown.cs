/*
 * Pushes tracked objects down out of this object's collider along y. ColliderEnter adds a
 * TriggerBox once, and ColliderExit or Clear remove it. Each FixedUpdate casts a ray straight up
 * from far below every tracked trigger. Where the ray meets this collider, it moves the trigger's
 * UnityAI so the trigger's top lands on the hit point, but only if that lowers it. Null or
 * destroyed triggers are dropped from the list during that pass.
 */
using UnityEngine;

public class OnFloorManagerDown : MonoBehaviour
{
    /// <summary>
    /// 最後に当たったトリガー
    /// </summary>
    private System.Collections.Generic.List<TriggerBox> _otherTriggerBox;

    private Ray _ray;

    private void Awake()
    {
        _otherTriggerBox = new System.Collections.Generic.List<TriggerBox>();
        // Origin and direction are overwritten before each cast, so these starting values never
        // reach a raycast.
        _ray = new Ray(new Vector3(), Vector3.down);
    }

    // Use this for initialization
    private void Start()
    {

    }

    /// <summary>
    /// めり込み判定
    /// </summary>
    private void FixedUpdate()
    {
        if (_otherTriggerBox.Count > 0)
        {
            Collider thisCollider = this.GetComponent<Collider>();

            // Walks backwards so that RemoveAt leaves the indices still to be visited unchanged.
            for (int i = _otherTriggerBox.Count - 1; i > -1; i--)
            {
                var trg = _otherTriggerBox[i];
                if (trg != null)
                {
                    //trgのコライダー取得
                    Collider otherCollider = trg.GetComponent<Collider>();

                    if (otherCollider != null)
                    {

                        var downOrg = otherCollider.bounds.center;
                        // Starts 10000 units below the trigger's center; Collider.Raycast tests
                        // only this collider, so the hit is the first point of it met going up
                        // under that center.
                        downOrg.y -= 10000.0f;
                        _ray.origin = downOrg;
                        _ray.direction = Vector3.up;

                        RaycastHit hitInfo;

                        //めり込んだ床の下からなら当たり判定の座標が出るっしょ！
                        if (thisCollider.Raycast(_ray, out hitInfo, float.MaxValue))
                        {
                            var unityAi = trg.GetUnityAI();
                            if (unityAi != null)
                            {
                                // Keeps the AI's offset from the trigger's top: AI y 3.0, top y
                                // 3.5 and hit y 2.0 give 1.5, which is lower, so the AI moves.
                                float height = unityAi.transform.position.y - otherCollider.bounds.max.y;
                                var newHeight = hitInfo.point.y + height;
                                if (newHeight < unityAi.transform.position.y)
                                {
                                    unityAi.transform.position =
                                        new Vector3(unityAi.transform.position.x, newHeight, unityAi.transform.position.z);

                                }
                            }

                        }

                    }
                }
                else
                {
                    // Unity's == treats destroyed objects as null, so destroyed triggers are
                    // pruned here too.
                    _otherTriggerBox.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// コライダーに当たった
    /// </summary>
    /// <param name="other">コライダー</param>
    public void ColliderEnter(TriggerBox other)
    {
        // other must not be null, since Equals is called on it.
        var index = _otherTriggerBox.FindIndex(new System.Predicate<TriggerBox>((triggerBox) => { return other.Equals(triggerBox); }));

        if (index < 0)//無かったら追加
        {
            _otherTriggerBox.Add(other);
        }
    }

    /// <summary>
    /// コライダーに当たったか
    /// </summary>
    /// <param name="other">まだ当たっていてかつ受け取るやつも生きてるか</param>
    /// <returns></returns>
    public bool ColliderExit(TriggerBox other)
    {
        return _otherTriggerBox.Remove(other);
    }

    /// <summary>
    /// このBoxに反応してるトリガー
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public bool IsExist(TriggerBox other)
    {
        var index = _otherTriggerBox.FindIndex(new System.Predicate<TriggerBox>((triggerBox) => { return other.Equals(triggerBox); }));

        if (index > -1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 必ずOnTrigger系から呼ぶこと
    /// </summary>
    public void Clear()
    {
        _otherTriggerBox.Clear();
    }

}
