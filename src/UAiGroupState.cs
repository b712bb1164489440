/// <summary>
/// Bit values: Update is 1 and Stop is 2, so together they make 3.
/// </summary>
public enum UAiGroupState
{
    Update = 1 << 0,                //组更新状态
    Stop = 1 << 1,                  //停止状态
}
