/*
 * Receives input codes routed by InputControlService and turns each one into an input trigger on
 * the UnityAI component of the same object. The return value of ScaneInput drives the service's
 * chain: true consumes the event, and false lets lower links see it. The component also polls the
 * current InputAi on each physics step and each frame. It removes its own registration from the
 * service when destroyed.
 */
using UnityEngine;
/// <summary>
/// 输入接收
/// </summary>
public class InputControlLink : MonoBehaviour
{
    
    /// <summary>
    /// Bit mask of InputCode flags. The service calls ScaneInput only when this mask shares a bit
    /// with the incoming code, and PushLink overwrites the mask on registration.
    /// </summary>
    public InputControlService.InputCode _inputCode;        // 该脚本关注的输入事件

    /// <summary>
    /// 暂时失去输入事件(临时处理其他输入，比如按L暂停，但要触发Y补血影响画面，可以把Y禁用，达到效果)
    /// </summary>
    public bool disableInput
    {
        // When set, the link passes events on instead of consuming them, so lower links can react
        // while this one stays registered.
        get { return _disableInput; }
        set { _disableInput = value; }
    }

    /// <summary>
    /// Taken in Awake from the same GameObject; a UnityAI must be present there for ScaneInput to
    /// work.
    /// </summary>
    private UnityAI _unityAi;
    private bool _disableInput;

    /// <summary>
    /// 检查当前按键
    /// </summary>
    /// <param name="inputCode"></param>
    /// <returns>是否将事件跳过下一个链接点</returns>
    public bool ScaneInput(InputControlService.InputCode inputCode)
    {
        // The local flag lets the event through to the next link, unlike the AI's Disable setting,
        // which swallows it.
        if (_disableInput)
            return false;         // 将事件跳过，传递给下一个链接点
        
        // The AI's own setting is checked after the local flag. Disable swallows the event, Skip
        // passes it on, and any other value goes on to fire a trigger.
        switch (_unityAi.GetDisableInput())
        {
            case UnityAI.DisableInput.Disable:
                return true;            // 截取事件
            case UnityAI.DisableInput.Skip:
                return false;           // 跳过
        }
        
      
        // Each InputCode maps to exactly one trigger select value. A value combining several flags
        // matches no case, fires nothing and is still consumed below.
        switch(inputCode)
        {
            case InputControlService.InputCode.None:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__空, null);
                break;
            case InputControlService.InputCode.Up:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__上, null);
                break;
            case InputControlService.InputCode.Right:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__右, null);
                break;
            case InputControlService.InputCode.Down:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__下, null);
                break;
            case InputControlService.InputCode.Left:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__左, null);
                break;
            case InputControlService.InputCode.A:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__A_跳, null);
                break;
            case InputControlService.InputCode.B:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__B_技能, null);
                break;
            case InputControlService.InputCode.X:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__X_攻击, null);
                break;
            case InputControlService.InputCode.Y:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__Y_补血, null);
                break;
            case InputControlService.InputCode.Back:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__Back, null);
                break;
            case InputControlService.InputCode.Start:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__Start, null);
                break;
            case InputControlService.InputCode.A_Up:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__A_Up, null);
                break;
            case InputControlService.InputCode.B_Up:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__B_Up, null);
                break;
            case InputControlService.InputCode.X_Up:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__X_Up, null);
                break;
            case InputControlService.InputCode.Y_Up:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__Y_Up, null);
                break;
            case InputControlService.InputCode.Back_Up:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__Back_Up, null);
                break;
            case InputControlService.InputCode.Start_Up:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__Start_Up, null);
                break;
            case InputControlService.InputCode.PulseUp:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__PulseUp, null);
                break;
            case InputControlService.InputCode.PulseDown:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__PulseDown, null);
                break;
            case InputControlService.InputCode.PulseLeft:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__PulseLeft, null);
                break;
            case InputControlService.InputCode.PulseRight:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__PulseRight, null);
                break;
            case InputControlService.InputCode.L:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__L, null);
                break;
            case InputControlService.InputCode.R:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__R, null);
                break;
            case InputControlService.InputCode.L_Up:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__L_Up, null);
                break;
            case InputControlService.InputCode.R_Up:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__R_Up, null);
                break;
            case InputControlService.InputCode.NoLeftAndRight:
                _unityAi.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__NoLeftRight, null);
                break;
        }
        return true;        //截取事件
    }

    // Use this for initialization
    void Awake()
    {
        _unityAi = transform.GetComponent<UnityAI>();
    }

    /// <summary>
    /// Polls pressed and released states and handles them on every physics step.
    /// </summary>
    void FixedUpdate()
    {
        if (InputAi.currentInputAI != null)
        {
            InputAi.currentInputAI.InputUpdateDown();
            InputAi.currentInputAI.InputUpdateUp();
            InputAi.currentInputAI.InputHandle();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (InputAi.currentInputAI == null)
            return;

        // Pressed and released states are also polled every rendered frame, whether or not the
        // game is paused.
        InputAi.currentInputAI.InputUpdateDown();
        InputAi.currentInputAI.InputUpdateUp();

        // FixedUpdate does not run while timeScale is 0, so handling happens here instead, which
        // keeps input such as unpausing working during a pause. Released states are polled again
        // after handling.
        if (Time.timeScale == 0)
        {
            InputAi.currentInputAI.InputHandle();
            InputAi.currentInputAI.InputUpdateUp();
        }
    }

    void OnDestroy()
    {
        // Drops this link from its priority layer so the service's arrays do not keep it after
        // destruction.
        InputControlService.RemoveLink(this);
    }
}
