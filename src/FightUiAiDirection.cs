/*
 * Turns pointer hover over a UI element into input triggers on the scene player. Entering sends
 * the configured _direction and leaving sends the empty input trigger, so each enter is paired
 * with a clearing trigger on exit.
 */
using UnityEngine;

public class FightUiAiDirection : SceneNodeMonoBehaviour
		, UnityEngine.EventSystems.IPointerDownHandler
		, UnityEngine.EventSystems.IPointerUpHandler
		, UnityEngine.EventSystems.IPointerEnterHandler
		, UnityEngine.EventSystems.IPointerExitHandler {

        public ThreadDefine.TriggerSelect _direction;

	// Use this for initialization
    void Awake() {
    }

	void Start () 
    {	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Press and release do nothing; only enter and exit send triggers.
    /// </summary>
    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
    }

    public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
    }

    public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        sceneNodeManage.scenePlayer.Trigger(GameEnum.TriggerSource.Input, _direction);
    }

    public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        sceneNodeManage.scenePlayer.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__空);
    }

    /// <summary>
    /// Searches ancestors only, not this object, and returns the nearest InputAi or null.
    /// </summary>
    InputAi GetParentFightUiAi()
    {
        Transform trans = transform.parent;
        while( trans != null )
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
}
