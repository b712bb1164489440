/*
 * Builds a row of five skill slots under _planePos, each paired with a drop area under
 * _selectAreaPos, and fills them from the current hero's saved manual action ids. Awake runs Init
 * to create the slots, then loadUserData to set ids and sprites, then SaveToViewPlayGroup to copy
 * the ids into UAiAtionViewPlay for the preview hero. OnEnable repeats that copy each time the
 * table is shown. Other components then swap, look up or clear slot ids by index or id, with -1
 * marking an empty slot.
 */
using UnityEngine;

public class SkillSlotTable : MonoBehaviour
{
    public GameObject _slotRes;
    public GameObject _selectAreaRes;
    public float _horizontalSpace;
    public int _horizontal;
    public RectTransform _planePos;
    public RectTransform _selectAreaPos;
    public DragMenu _dragMenu;

    public SkillSlot[] _items;
    ActionSystemData.HeroAction _heroAction;

    void Awake()
    {
        Init();
        loadUserData();

        SaveToViewPlayGroup();
    }
    void OnEnable()
    {
        SaveToViewPlayGroup();
    }
    void Init()
    {
        int HeroId = GameDataSave.currPlayerData.GetCurrentHeroSid();
        _heroAction = ActionSystemData.GetHeroActionForHeroNameSid(HeroId);

        // The slot count is fixed at five here, and loadUserData reads manual[0] to manual[4], so
        // the saved manual list must hold at least five ids.
        _items = new SkillSlot[5];

        _selectAreaRes.GetComponent<RectTransform>().position = _planePos.GetComponent<RectTransform>().position;
        float pos = 0;


        for (int i = 0; i != _items.Length; i++)
        {
            GameObject item = (GameObject)Instantiate(_slotRes);
            var skillSlot = item.GetComponent<SkillSlot>();
            if (skillSlot != null)
            {
                skillSlot._index = i;
                skillSlot._dragMenu = _dragMenu;
            }

            // Slots are spaced evenly from x = 0; with _horizontalSpace 120, slot 3 sits at x =
            // 360.
            pos = _horizontalSpace * i;
            RectTransform rectTransform = item.GetComponent<RectTransform>();
            rectTransform.position = new Vector3(pos, rectTransform.position.y, rectTransform.position.z);
            // Passing false keeps the values just set as local ones, so the computed x becomes an
            // offset inside _planePos.
            rectTransform.SetParent(_planePos, false);
            _items[i] = skillSlot;

            GameObject selectArea = (GameObject)Instantiate(_selectAreaRes);         
            RectTransform selectAreaRectt = selectArea.GetComponent<RectTransform>();
            // Copying the slot's local position puts each drop area at the same offset under
            // _selectAreaPos, lined up with its slot.
            selectAreaRectt.localPosition = rectTransform.localPosition;
            selectAreaRectt.SetParent(_selectAreaPos, false);
            selectArea.GetComponent<SkillSlotDrop>()._skillSlot = skillSlot;
        }
    }
    public void ReLoad()
    {
        // The first call builds the slots if Awake has not. Later calls keep the slots and only
        // refetch the hero action table, so a hero change picks up that hero's ids and sprites.
        if (_items == null)
            Init();
        else
            _heroAction = ActionSystemData.GetHeroActionForHeroNameSid(GameDataSave.currPlayerData.GetCurrentHeroSid());
        loadUserData();
    }
    public void SaveToViewPlayGroup()
    {
        for (int i = 0; i != _items.Length; i++)
        {
            // Slot i maps to s_viewAtion[i], so that array needs at least five entries. The single
            // action id is reset to -1, and the preview hero's AI, when one exists, is triggered
            // once per slot.
            UAiAtionViewPlay.s_viewAtion[i] = _items[i]._skillId;
            UAiAtionViewPlay.s_singleAtionId = -1;
            if (SkillSystem.single._viewHeroAi != null)
                SkillSystem.single._viewHeroAi.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新);
        }
    }

    public void SaveToViewPlaySingle(int ationId)
    {
        UAiAtionViewPlay.s_singleAtionId = ationId;
    }
    void loadUserData()
    {
        GameDataSave.HeroAttribute HeroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        for (int i = 0; i != _items.Length; i++)
        {
            var slot = _items[i].GetComponent<SkillSlot>();
            slot._index = i;

            int id = HeroAttribute.actionCard.manual[i];
            slot._skillId = id;
            ActionSystemData.ActionItem actionItem = _heroAction.GetActionItem(id);
            slot._image.sprite = actionItem.view;
        }
    }

    public ActionSystemData.ActionItem GetActionItem(int skillId)
    {
        return _heroAction.GetActionItem(skillId);
    }
    public bool Replace(int index, int skillId)
    {
        // Returns false with no trigger when the slot already holds this id, or when the id is
        // missing from the hero's table. Otherwise it stores the id, fires the slot's drop
        // trigger, swaps the sprite and returns true. UAiAtionViewPlay is not updated here.
        if (_items[index].GetComponent<SkillSlot>()._skillId == skillId)
            return false;

        ActionSystemData.ActionItem actionItem = GetActionItem(skillId);
        if (actionItem != null)
        {
            _items[index].GetComponent<SkillSlot>()._skillId = skillId;

            UnityAI unityai = _items[index].GetComponent<UnityAI>();
            if (unityai != null)
            {
                unityai.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._连招技能__拖曳_放下);
            }
            _items[index].GetComponent<SkillSlot>()._image.sprite = actionItem.view;
            return true;
        }
        return false;
    }

    public int FindIndex(int skillID)
    {
        for (int i = 0; i != _items.Length; i++)
        {
            // Returns the first matching slot, so searching for -1 finds the first cleared slot.
            if (_items[i].GetComponent<SkillSlot>()._skillId == skillID)
            {
                return i;
            }
        }
        return -1;
    }
    public SkillSlot GetSkillSlotForSkillId(int id)
    {
        for (int i = 0; i != _items.Length; i++)
        {
            if (_items[i].GetComponent<SkillSlot>()._skillId == id)
            {
                return _items[i].GetComponent<SkillSlot>();
            }
        }
        return null;
    }
    public SkillSlot GetSkillSlotForIndex(int index)
    {
        return _items[index].GetComponent<SkillSlot>();
    }
    public void ClearSlotForIndex(int index)
    {
        // Only the id and the AI trigger change; the sprite stays until the slot is filled again.
        _items[index].GetComponent<SkillSlot>()._skillId = -1;

        UnityAI unityai = _items[index].GetComponent<UnityAI>();
        if (unityai != null)
        {
            unityai.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._连招技能__清空);
        }
    }
    public void ClearSlotForSkillId(int id)
    {
        int index = FindIndex(id);
        if (index > -1)
        {
            _items[index].GetComponent<SkillSlot>()._skillId = -1;

            UnityAI unityai = _items[index].GetComponent<UnityAI>();
            if (unityai != null)
            {
                unityai.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._连招技能__清空);
            }
        }
    }
}
