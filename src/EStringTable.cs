/// <summary>
/// Entries count up from String_Hello = 1, so Max equals 8.
/// </summary>
public enum EStringTable
{
    String_Hello = 1,
    String_Quit,
    String_Attack,
    String_Start,
    String_Chinese,
    String_English,
    String_Tips,
    Max,
};
