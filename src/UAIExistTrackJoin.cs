/*
 * Adds this AI's GameObject to the tracking group named by parameter 0 by attaching an ExistTrack
 * component and appending it to that group; a name with no group does nothing.
 */
using UnityEngine;

public class UAIExistTrackJoin : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int customId = Animator.StringToHash((string)parameter[0]);
        UnityAiAcetes.ExistTrackCustom exist = UnityAiAcetes.GetExistTrackCustom(customId);
        if (exist != null)
        {
            // Each run attaches another component, so joining twice lists the object twice.
            UnityAiAcetes.ExistTrack track = unityAI.gameObject.AddComponent<UnityAiAcetes.ExistTrack>();
            exist.existTracks.Add(track);
        }
        return UAiEventState.ExitEvent;
    }
}
