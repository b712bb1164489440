using UnityEngine;

/// <summary>
/// 结算跟踪
/// Created at stage start by UAiClearance from the "android/结算跟踪" prefab, which hands it the
/// stage's goal list. It counts rolls, jumps, attacks, hits taken and kills during the fight
/// (ClearancAdd) and keeps the start time, for J结算 to evaluate the star goals. A newer tracker
/// replaces the older one; it survives scene loads so the result screen still finds it.
/// </summary>
public class BalanceTrack : MonoBehaviour
{
    /// <summary>
    /// Goal types; the values are stored as ints in the stage data.
    /// </summary>
    public enum BalanceType
    {
        _无,
        任意,
        _限时通关,
        _血量高于百分通关,
        _使用某个角色通关,
        _场景杀几个怪物以上,
        _翻滚次数低于多少,
        _跳跃次数低于多少,
        _攻击次数低于多少,
        _受击数低于多少,
    }

    /// <summary>
    /// A view on one block of balanceData. Each goal block (offsets 0, 10, 20) and each reward
    /// block (100 first clear, 200 every clear) holds: +0 text, +1 goal type, +2 goal value (int,
    /// float seconds or hero name as the type needs), +3 caps, +4 crystals, +5 stamina, +6 once only.
    /// </summary>
    public class ObjetData
    {
        enum Index
        {
            Doc,
            Type,
            Value,
            Cap,
            Sj,
            Tl,
            Once,
        }

        DataList _data;
        int _offset;
        string _doc;
        BalanceType? _balanceType;

        public static ObjetData Create()
        {
            return new ObjetData();
        }

        public void SetLink(DataList data, int offset)
        {
            _data = data;
            _offset = offset;
        }

        DataUnit Get(Index index)
        {
            return _data[_offset + (int)index];
        }

        /// <summary>
        /// The text set by SetDoc, else the block's own.
        /// </summary>
        public string GetDoc()
        {
            return _doc ?? (string)Get(Index.Doc);
        }

        public void SetDoc(string doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// The type set by SetBalanceType, else the block's own.
        /// </summary>
        public BalanceType GetBalanceType()
        {
            return _balanceType ?? (BalanceType)(int)Get(Index.Type);
        }

        public void SetBalanceType(BalanceType balanceType)
        {
            _balanceType = balanceType;
        }

        public int GetInt()
        {
            return (int)Get(Index.Value);
        }

        public float GetFloat()
        {
            return (float)Get(Index.Value);
        }

        public string GetString()
        {
            return (string)Get(Index.Value);
        }

        public int GetCap()
        {
            return (int)Get(Index.Cap);
        }

        public int GetSj()
        {
            return (int)Get(Index.Sj);
        }

        public int GetTl()
        {
            return (int)Get(Index.Tl);
        }

        public bool IsOnce()
        {
            return (bool)Get(Index.Once);
        }
    }

    static BalanceTrack s_balanceTrack;
    public static BalanceTrack single
    {
        get { return s_balanceTrack; }
    }

    [HideInInspector]
    public DataList balanceData;
    [HideInInspector]
    public float _startTime;
    [HideInInspector]
    public int _翻滚次数;
    [HideInInspector]
    public int _跳跃次数;
    [HideInInspector]
    public int _攻击次数;
    [HideInInspector]
    public int _受击数;
    [HideInInspector]
    public int _场景杀;

    void Awake()
    {
        if (s_balanceTrack != null && s_balanceTrack != this)
        {
            Destroy(s_balanceTrack.gameObject);
        }
        s_balanceTrack = this;
        DontDestroyOnLoad(gameObject);
        _startTime = Time.fixedTime;
    }

    void OnDestroy()
    {
        if (s_balanceTrack == this)
        {
            s_balanceTrack = null;
        }
    }
}
