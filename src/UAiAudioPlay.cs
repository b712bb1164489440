/*
 * Plays the clip in slot 0 through AudioManager and ends at once. Slot 1 selects PlaySoundLow (0),
 * PlaySoundHight (1) or PlayMusic (2), and any other value plays nothing. The loop flag in slot 2
 * goes only to PlayMusic.
 */
using UnityEngine;


public class UAiAudioPlay : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        AudioClip _audioClip = parameter[0]._objectV as AudioClip;
        bool isLoop = (bool)parameter[2];
        if (_audioClip == null)
        {
            return UAiEventState.ExitEvent;
        }
        switch ((int)parameter[1])
        {
            case 0:
                AudioManager.PlaySoundLow(_audioClip);
                break;
            case 1:
                AudioManager.PlaySoundHight(_audioClip);
                break;
            case 2:
                AudioManager.PlayMusic(_audioClip, isLoop);
                break;
        }

        return UAiEventState.ExitEvent;
    }
}
