/*
 * Base component holding an input-disable flag and an empty virtual Input hook that subclasses
 * override.
 */
using UnityEngine;
public class MonoBehaviourInput : MonoBehaviour {

    bool _disableInput;
    public void SetDisableInput(bool disable)
    {
        _disableInput = disable;
    }
    public bool GetDisableInput()
    {
        return _disableInput;
    }
    public virtual void Input(InputControlService.InputCode inputCode)
    {
        
    }
    
}
