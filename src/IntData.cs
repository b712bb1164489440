/// <summary>
/// Int data unit; the value is _intV.
/// </summary>
[System.Serializable]
public class IntData : DataUnit
{
    public IntData()
    { }

    public IntData(int i) : base(i)
    { }

    public int Value
    {
        get { return this; }
    }
}
