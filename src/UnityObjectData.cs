using UnityEngine;

/// <summary>
/// Object data unit; obj is the GameObject held in _objectV (a Transform gives its GameObject).
/// </summary>
[System.Serializable]
public class UnityObjectData : DataUnit
{
    public UnityObjectData()
    { }

    public UnityObjectData(UnityEngine.Object o) : base(o)
    { }

    public GameObject obj
    {
        get { return this; }
    }
}
