/*
 * Handles a message box's confirm and cancel actions. Unless input is disabled, each one triggers
 * the event AI with a UI source and then calls the optional callback, passing the UnityAI found on
 * this same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxUI : MonoBehaviour 
{

    public Text _title;
    public Text _info;

    [HideInInspector]
    public DataList _parameter;
    public UnityAI _eventAI;
    [HideInInspector]
    public MessaeCallBack _messaeCallBack;


    /// <summary>
    /// While true, OkSendToAi and CancelSendToAi return at once.
    /// </summary>
    private bool _disableInput;

    public void SetDisableInput(bool b)
    {
        _disableInput = b;
    }

    public void OkSendToAi()
    {
        if (_disableInput) { return; }
        if (_eventAI != null)
        {
            _eventAI.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._窗口消息__确认, null);
        }
        if (_messaeCallBack != null)
        {
            _messaeCallBack.OK(GetComponent<UnityAI>());
        }
    }

    public void CancelSendToAi()
    {
        if (_disableInput) { return; }
        if (_eventAI != null)
        {
            _eventAI.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._窗口消息__取消, null);
        }
        if (_messaeCallBack != null)
        {
            _messaeCallBack.Cancel(GetComponent<UnityAI>());
        }
    }



}
