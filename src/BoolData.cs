/// <summary>
/// Bool data unit; the value is _intV != 0.
/// </summary>
[System.Serializable]
public class BoolData : DataUnit
{
    public BoolData()
    { }

    public BoolData(bool b) : base(b)
    { }

    public bool Value
    {
        get { return this; }
    }
}
