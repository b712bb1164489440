/*
 * Fires the configured trigger on this object's UnityAI, if it has one, whenever the component is
 * disabled.
 */
using UnityEngine;

public class TrackDisable : MonoBehaviour
{
    public ThreadDefine.TriggerSelect _triggerSelectl;
    void OnDisable()
    {
        UnityAI ai = GetComponent<UnityAI>();
        if( ai != null )
        {
            ai.Trigger(GameEnum.TriggerSource.Event, _triggerSelectl );
        }
    }
}
