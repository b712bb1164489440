/*
 * Sends the configured _touch trigger to the scene player each time the pointer is pressed on this
 * UI element; unlike the hover-based direction control, nothing is sent on release or exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FightUiAiTouch : SceneNodeMonoBehaviour
                , UnityEngine.EventSystems.IPointerDownHandler {

    public ThreadDefine.TriggerSelect _touch;

    void Awake()
    {
    }

    /// <summary>
    /// Returns the nearest ancestor InputAi, skipping this object, or null.
    /// </summary>
    InputAi GetParentFightUiAi()
    {
        Transform trans = transform.parent;
        while (trans != null)
        {
            InputAi fightUi = trans.GetComponent<InputAi>();
            if (fightUi != null)
            {
                return fightUi;
            }
            trans = trans.parent;
        }
        return null;
    }

    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        sceneNodeManage.scenePlayer.Trigger(GameEnum.TriggerSource.Input, _touch);
    }
}
