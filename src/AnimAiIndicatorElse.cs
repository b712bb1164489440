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
        DataList elseData = new DataList();
        elseData[-1] = (int)eventData[-4];
        elseData[-2] = (int)eventData[-5];
        Indicator(unityAI, elseData, groupParameter);
    }
}
