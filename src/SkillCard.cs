/*
 * Handles one draggable combo card whose _state is a set of flags. Only cards with the UnLock bit
 * react to drag events: they follow the mouse, snap back to the position saved in Start, and fire
 * pick-up and drop triggers. Clicks move focus between cards through one static field and set
 * UAiAtionViewPlay.s_singleAtionId. They also tell SkillSystem whether the card is unlocked, and
 * for a locked card they show its price.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;



/// <summary>
/// 连招滑动卡片
/// </summary>
public class SkillCard : MonoBehaviour, IPointerClickHandler , IDragHandler, IEndDragHandler, IBeginDragHandler
{
    public Image  _view;
    
    public State _state;
    public int _skillId;

    public int _index;
    public DragMenu _dragMenu;
    public GameObject _购买窗口资源;
    Vector3 _org;
    /// <summary>
    /// The flags combine in _state: Have is 1, Selected is 2 and UnLock is 4, so Have plus UnLock
    /// is 5.
    /// </summary>
    public enum State
    {
        None = 0,
        Have = 1,
        Selected = 1 << 1,
        UnLock = 1 << 2,
    }


    void Start()
    {
        _org = GetComponent<RectTransform>().position;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        // With _state 1 (Have only), UnLock & _state is 0 and the drag is ignored; with _state 5
        // it is 4 and the drag proceeds.
        if ((int)(State.UnLock & _state) == 0)
            return;
        var ai = GetComponent<UnityAI>();
        if (ai != null)
        {
            ai.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._连招技能__拖曳_拖起);
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        if ((int)(State.UnLock & _state) == 0)
            return;
        GetComponent<RectTransform>().position = UnityEngine.Input.mousePosition;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if ((int)(State.UnLock & _state) == 0)
            return;
        GetComponent<RectTransform>().position = _org;
        var ai = GetComponent<UnityAI>();
        if (ai != null)
        {
            ai.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._连招技能__拖曳_放下);
        }
    }

    /// <summary>
    /// Shared by all cards; clicking the card that already has focus sends it 焦点离开 and then 焦点进入.
    /// </summary>
    static UnityAI _lastFocus = null;
    public void OnPointerClick(PointerEventData eventData)
    {
        var ai = GetComponent<UnityAI>();
        if (ai != null)
        {
            if (_lastFocus != null)
            {
                _lastFocus.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._选择菜单__焦点离开);
            }
            ai.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._选择菜单__焦点进入);
            _lastFocus = ai;
            ai.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._触摸__点击_左键);
        }
        // This is set for locked and unlocked cards alike.
        UAiAtionViewPlay.s_singleAtionId = _skillId;
        if ((_state & State.UnLock) == 0)
        {
            // s_lastKillCard holds a card only while the last clicked card was locked; the else
            // branch clears it.
            SkillSystem.s_lastKillCard = this;
            ai.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._连招技能__手动未解锁);
            SkillSystem.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._连招技能__手动未解锁);
            ActionSystemData.ActionItem actionItem = ActionSystemData.GetActionItemForHeroSlotPos(GameDataSave.currPlayerData._heroSid, _skillId);
            // No price is shown when the hero and _skillId yield no action item.
            if (actionItem != null)
                SkillSystem.single.ShowBuyValue(actionItem.cap);
        }
        else
        {
            SkillSystem.s_lastKillCard = null;
            ai.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._连招技能__手动已解锁);
            SkillSystem.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._连招技能__手动已解锁);
        }
    }


    public void Front()
    {
        transform.SetAsLastSibling();
    }
    public void Back()
    {

    }

    public void CancelSingleAtion()
    {
        UAiAtionViewPlay.s_singleAtionId = _skillId;
    }

}
