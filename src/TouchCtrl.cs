/*
 * Turns a UI pointer click on this object into a click trigger on a UnityAI. When no AI was
 * assigned, the one on this object is looked up and cached in _eventAI; if there is neither, the
 * click is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class TouchCtrl : MonoBehaviour, IPointerClickHandler
{
    public UnityAI _eventAI;
    // Use this for initialization
    void Start () {
	
	}
    static float s_allowInput =0;
    public void OnPointerClick(PointerEventData eventData)
    {
        if(_eventAI == null )
        {
            _eventAI = GetComponent<UnityAI>();
        }
        if( _eventAI != null )
        {
            _eventAI.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._触摸__点击_左键);
        }
    }

    void AllowInputTimeOut()
    {
        s_allowInput = Time.realtimeSinceStartup + 0.6f;
    }
}
