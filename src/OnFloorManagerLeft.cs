/*
 * Pushes tracked objects left out of this object's collider along x. ColliderEnter adds a
 * TriggerBox once, ColliderExit and Clear remove it, and IsExist, HasCollider and hasUnityAI query
 * the list. Each FixedUpdate casts a ray rightward from far to the left of every tracked trigger.
 * Where the ray meets this collider, it moves the trigger's UnityAI so the trigger's right edge
 * lands on the hit point, but only if that moves it left. Null or destroyed triggers are dropped
 * from the list during that pass.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnFloorManagerLeft : MonoBehaviour
{
    /// <summary>
    /// 最後に当たったトリガー
    /// </summary>
    private System.Collections.Generic.List<TriggerBox> _otherBox;

    private Ray _ray;

    [SerializeField]
    private OnFloorManagerLeft _onFloorManagerLeft;

    [SerializeField]
    private OnFloorManagerRight _onFloorManagerRight;

    // Use this for initialization
    void Awake()
    {
        _otherBox = new System.Collections.Generic.List<TriggerBox>();
        _ray = new Ray(new Vector3(), Vector3.down);

    }

    // Use this for initialization
    void Start()
    {


    }

    /// <summary>
    /// True when any live tracked trigger reports a UnityAI equal to unityAi; null triggers and
    /// triggers without a UnityAI never match, and an empty list returns false.
    /// </summary>
    public bool hasUnityAI(UnityAI unityAi)
    {
        if(_otherBox.Count > 0)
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
    void FixedUpdate()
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
                        var leftOrg = otherCollider.bounds.center;
                        // Starts 10000 units left of the trigger's center; only this collider is
                        // tested, so the hit is the first point of it met going right at the
                        // center's height and depth.
                        leftOrg.x -= 10000.0f;
                        _ray.origin = leftOrg;
                        _ray.direction = Vector3.right;

                        RaycastHit hitInfo;

                        //めり込んだ壁の外側の左軸からなら当たり判定の座標が出るっしょ！
                        if (thisCollider.Raycast(_ray, out hitInfo, float.MaxValue))
                        {
                            var unityAi = otherBox.GetUnityAI();
                            if (unityAi != null)
                            {
                                // Keeps the AI's offset from the trigger's right edge: AI x 5.0,
                                // max x 5.5 and hit x 3.0 give 2.5.
                                float width = unityAi.transform.position.x - otherCollider.bounds.max.x;
                                var newWidth = hitInfo.point.x + width;
                                // Never moves the AI right, so a trigger whose right edge is
                                // already left of the hit point stays put.
                                if (newWidth < unityAi.transform.position.x)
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
                    _otherBox.RemoveAt(i);
                }
            }
        }
    }

    public bool HasCollider()
    {
        // Still counts entries for destroyed triggers until FixedUpdate prunes them.
        return _otherBox.Count == 0 ? false : true;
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
    /// コライダーに当たったか
    /// </summary>
    /// <param name="other">まだ当たっていてかつ受け取るやつも生きてるか</param>
    /// <returns></returns>
    public bool ColliderExit(TriggerBox other)
    {
        return _otherBox.Remove(other);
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
    /// 必ずOnTrigger系から呼ぶこと
    /// </summary>
    public void Clear()
    {
        _otherBox.Clear();
    }

}
