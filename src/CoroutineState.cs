/// <summary>
/// Handed to a coroutine started by an event (UnityAIEvent.CalFunctionCoroutine); the coroutine
/// sets Done when it has finished, and the waiting event reads IsDone().
/// </summary>
public class CoroutineState
{
    public bool Done;

    public bool IsDone()
    {
        return Done;
    }
}
