/// <summary>
/// Float data unit; the value is _vector3V.x.
/// </summary>
[System.Serializable]
public class FloatData : DataUnit
{
    public FloatData()
    { }

    public FloatData(float f) : base(f)
    { }

    public float Value
    {
        get { return this; }
    }
}
