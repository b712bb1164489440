using UnityEngine;

/// <summary>
/// Vector2 data unit; the value is x and y of _vector3V.
/// </summary>
[System.Serializable]
public class Vector2Data : DataUnit
{
    public Vector2Data()
    { }

    public Vector2Data(Vector2 v2) : base(v2)
    { }

    public Vector2 vec
    {
        get { return this; }
    }
}
