/// <summary>
/// Animator-side indicator with two branches: then reads slots -1 and -2 like AnimAiIndicator,
/// else reads slots -4 and -5 (the layout of UnityAiIndicatorElse).
/// </summary>
public class AnimAiIndicatorElse : AnimAiIndicator
{
    public void triggerThen(UnityAI unityAI, DataList eventData, DataList groupParameter)
    {
        Indicator(unityAI, eventData, groupParameter);
    }

    public void triggerElse(UnityAI unityAI, DataList eventData, DataList groupParameter)
    {
        int off = 4;
        UnityAiIndicator.IPtype type = (UnityAiIndicator.IPtype)(int)eventData[-off];
        int id = (int)eventData[-off - 1];
        switch (type)
        {
            case UnityAiIndicator.IPtype.Jmp:
            case UnityAiIndicator.IPtype.ThreadJmp:
                unityAI.JmpAiGroup(id, groupParameter);
                break;
            case UnityAiIndicator.IPtype.Call:
            case UnityAiIndicator.IPtype.ThreadCall:
                unityAI.CallAiGroup(id, groupParameter);
                break;
        }
    }
}
