/*
 * Pushes tracked objects right out of this object's collider along x. ColliderEnter adds a
 * TriggerBox once, ColliderExit and Clear remove it, and IsExist and hasUnityAI query the list.
 * Each FixedUpdate casts a ray leftward from far to the right of every tracked trigger. Where the
 * ray meets this collider, it moves the trigger's UnityAI so the trigger's left edge lands on the
 * hit point, but only if that moves it right. Null or destroyed triggers are dropped from the list
 * during that pass.
 */
using UnityEngine;

public class OnFloorManagerRight : MonoBehaviour
{
    /// <summary>
    /// 最後に当たったトリガー
    /// </summary>
    private System.Collections.Generic.List<TriggerBox> _otherBox;

    private Ray _ray;

    private void Awake()
    {
        _otherBox = new System.Collections.Generic.List<TriggerBox>();
        // Origin and direction are overwritten before each cast, so these starting values never
        // reach a raycast.
        _ray = new Ray(new Vector3(), Vector3.down);
    }

    // Use this for initialization
    private void Start()
    {

    }

    /// <summary>
    /// True when any live tracked trigger reports a UnityAI equal to unityAi; null triggers and
    /// triggers without a UnityAI never match, and an empty list returns false.
    /// </summary>
    public bool hasUnityAI(UnityAI unityAi)
    {
        if (_otherBox.Count > 0)
        {
            if (_otherBox.Find(new System.Predicate<TriggerBox>((triggerBox) =>
            {
                if (triggerBox != null)
                {
                    var otherUnity = triggerBox.GetUnityAI();
                    if (otherUnity != null)
                    {
                        return otherUnity.Equals(unityAi);
                    }
                    return false;

                }
                return false;
            })) != null)

            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// めり込み判定
    /// </summary>
    private void FixedUpdate()
    {

        if (_otherBox.Count > 0)
        {

            Collider thisCollider = this.GetComponent<Collider>();
            // Walks backwards so that RemoveAt leaves the indices still to be visited unchanged.
            for (int i = _otherBox.Count - 1; i > -1; i--)
            {
                var otherBox = _otherBox[i];
                if (otherBox != null)
                {
                    //otherBoxのコライダー取得
                    Collider otherCollider = otherBox.GetComponent<Collider>();

                    if (otherCollider != null)
                    {

                        //なんか悪い気がする。コライダーの端っこを取ったら獲れないかも
                        var rightOrg = otherCollider.bounds.center;
                        // Starts 10000 units right of the trigger's center; only this collider is
                        // tested, so the hit is the first point of it met going left at the
                        // center's height and depth.
                        rightOrg.x += 10000.0f;
                        _ray.origin = rightOrg;
                        _ray.direction = Vector3.left;

                        RaycastHit hitInfo;

                        //めり込んだ壁の外側の右軸からなら当たり判定の座標が出るっしょ！
                        if (thisCollider.Raycast(_ray, out hitInfo, float.MaxValue))
                        {
                            var unityAi = otherBox.GetUnityAI();
                            if (unityAi != null)
                            {
                                // Keeps the AI's offset from the trigger's left edge. Example: AI
                                // x 5.0, min x 4.5 and hit x 7.0 give 7.5.
                                float width = unityAi.transform.position.x - otherCollider.bounds.min.x;
                                var newWidth = hitInfo.point.x + width;
                                // Never moves the AI left, so a trigger whose left edge is already
                                // right of the hit point stays put.
                                if (newWidth > unityAi.transform.position.x)
                                {
                                    unityAi.transform.position =
                                        new Vector3(newWidth, unityAi.transform.position.y, unityAi.transform.position.z);

                                }
                            }

                        }
                    }
                }
                else
                {
                    // Unity's == treats destroyed objects as null, so destroyed triggers are
                    // pruned here too.
                    _otherBox.RemoveAt(i);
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
        var index = _otherBox.FindIndex(new System.Predicate<TriggerBox>((triggerBox) => { return other.Equals(triggerBox); }));

        if (index < 0)//無かったら追加
        {
            _otherBox.Add(other);
        }
    }

    /// <summary>
    /// このBoxに反応してるトリガー
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public bool IsExist(TriggerBox other)
    {
        var index = _otherBox.FindIndex(new System.Predicate<TriggerBox>((triggerBox) => { return other.Equals(triggerBox); }));

        if (index > -1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// コライダーに当たったか
    /// </summary>
    /// <param name="other">まだ当たっていてかつ受け取るやつも生きてるか</param>
    /// <returns></returns>
    public bool ColliderExit(TriggerBox other)
    {
        // Removes only the first matching entry and returns false when other was not tracked.
        return _otherBox.Remove(other);
    }

    /// <summary>
    /// 必ずOnTrigger系から呼ぶこと
    /// </summary>
    public void Clear()
    {
        _otherBox.Clear();
    }
}
