/*
 * Starts loading the scene named in parameter 0 in the background with activation held back. It
 * shares the operation through the static s_async with UAiPrefabSceneOpen, which later allows
 * activation.
 */
using UnityEngine;

public class UAiPrefabSceneLoad : UnityAIEvent
{
    public static AsyncOperation s_async;

    public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
        string url = (string)parameter[0];
        bool combination = (bool)parameter[1];
        // A new load starts only while s_async is null, so a second request reuses the pending
        // operation.
        if (s_async == null)
        {
            s_async = Application.LoadLevelAsync(url);
            s_async.allowSceneActivation = false;
        }
        if (combination)
        {
            return ReUpdate(unityAI, threadRealTime);
        }
        return UAiEventState.ExitEvent;
    }
	
    public override UAiEventState ReUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime)
    {
        // Unity holds a load at progress 0.9 while activation is not allowed, so 0.9 counts as
        // ready.
        if (s_async.progress >= 0.9f)
        {
            return UAiEventState.ExitEvent;
        }
        
        
		return UAiEventState.FrameRender;
	}
}
