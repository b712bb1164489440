/*
 * Builds a grid of skill-card cells from a prefab, binds each cell to one of the current hero's
 * action items, and drives each cell's UnityAI with triggers for whether it holds a card, is
 * unlocked and sits in the drag menu's slot table. Awake allocates the grid, creates the cells,
 * then loads data into them. RefurbishState re-evaluates unlock and selection whenever the
 * component is enabled, and ReLoad tears the grid down and repeats the whole sequence.
 */
using UnityEngine;
using KopiLua;
using LuaInterface;


public class ViewTable : MonoBehaviour {
    //卡格预制件
    public GameObject _selectRes;

    //卡格容器
    public Transform _planePos;
    //水平偏移
    public float _horizontalSpace;
    //垂直偏移
    public float _verticalSpace;
    //垂直长
    public int _vertical;
    //水平长
    public int _horizontal;

    //卡格数组
    public RectTransform[,] _tables = null;

    //动作系统
    [System.NonSerialized]//防止序列化被Unity检测到
    public ActionSystemData.HeroAction _heroAction;

    /// <summary>
    /// Handed to every cell in loadUserData and queried by RefurbishState to tell whether a skill
    /// is in a slot.
    /// </summary>
    public DragMenu _dragMenu;

    void Awake() {
        //创建卡格
        _tables = new RectTransform[_vertical, _horizontal];
        _heroAction = ActionSystemData.GetHeroActionForHeroNameSid(GameDataSave.currPlayerData.GetPlayerHeroAttribute().sid);
        Create();
        // Must follow Create, since loadUserData reads a SkillCard from every cell in _tables.
        loadUserData();

    }

    void Start()
    {
    }

    void OnEnable() {
        //刷新状态
        RefurbishState();
    }

    /// <summary>
    /// Destroys the existing cells, then reruns Awake, which reallocates _tables, rebuilds the
    /// cells and reloads card data, and finally refreshes unlock and selection state as OnEnable
    /// would.
    /// </summary>
    public void ReLoad() {
        for (int i = 0; i != _vertical; ++i) {
            for (int j = 0; j != _horizontal; ++j) {
                if (_tables[i, j]) {
                    Destroy(_tables[i, j].gameObject);
                }
            }
        }
        Awake();
        Start();
        RefurbishState();
    }

    //加载用户数据
    void loadUserData() {
        //为卡格绑定显示精灵
        {
            // Cells are collected row by row, so a cell's list position is row * _horizontal +
            // column; with _horizontal 4, cell (1,2) gets index 6.
            var allCards = new System.Collections.Generic.List<SkillCard>();

            for (int i = 0; i != _vertical; ++i) {
                for (int j = 0; j != _horizontal; ++j) {
                    allCards.Add(_tables[i, j].GetComponent<SkillCard>());
                }
            }

            var heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();

            //从小到大排序所有已解锁技能
            {
                // Copies the unlock ids, sorts them ascending and writes them back, so the hero's
                // stored array itself ends up sorted: 5, 2, 9 becomes 2, 5, 9.
                System.Collections.Generic.List<int> unlockedSkills = new System.Collections.Generic.List<int>();
                for (int i = 0; i != heroAttribute.actionCard.unlockId.Length; ++i) {
                    unlockedSkills.Add(heroAttribute.actionCard.unlockId[i]);
                }
                unlockedSkills.Sort();
                for (int i = 0; i != heroAttribute.actionCard.unlockId.Length; ++i) {
                    heroAttribute.actionCard.unlockId[i] = unlockedSkills[i];
                }
            }

            ActionSystemData.ActionItem[] allActionItem = ActionSystemData.GetActionItemForHero(GameDataSave.currPlayerData.GetPlayerHeroAttribute().sid);
            for (int i = 0; i != allCards.Count; ++i) {
                SkillCard p = allCards[i].GetComponent<SkillCard>();
                p._index = i;
                // Cells past the end of the hero's action items become empty cards with skill id
                // -1; a null entry within range is still marked Have but keeps its old sprite and
                // gets id -1.
                if (i < allActionItem.Length) {
                    ActionSystemData.ActionItem ai = allActionItem[i];
                    if(ai != null) p._view.sprite = ai.view;
                    // Assigning Have replaces any earlier flags, so the UnLock bit is cleared here
                    // and restored by RefurbishState.
                    p._state = SkillCard.State.Have;
                    p._skillId = ai != null ? ai.id : -1;
                    p._dragMenu = _dragMenu;
                    p.GetComponent<UnityAI>().Trigger(
                        GameEnum.TriggerSource.Event,
                        ThreadDefine.TriggerSelect._连招技能__有卡
                    );
                } else {
                    p._skillId = -1;
                    p._state = SkillCard.State.None;
                    p._dragMenu = _dragMenu;
                    p.GetComponent<UnityAI>().Trigger(
                       GameEnum.TriggerSource.Event,
                       ThreadDefine.TriggerSelect._连招技能__无卡
                   );
                }
            }

        }
    }

    void Update() {

    }

    //创建方法
    void Create() {
        // Lays cells out rightward and downward: with _horizontalSpace 100 and _verticalSpace 80,
        // cell (1,2) is placed at x 200, y -80 and named "1-2".
        float y = 0;
        float x = 0;

        for (int i = 0; i != _vertical; ++i) {
            y = -1.0f * _verticalSpace * (float)i;
            for (int j = 0; j != _horizontal; ++j) {
                x = (float)j * _horizontalSpace;

                var go = GameObject.Instantiate(_selectRes) as GameObject;
                var tr = go.GetComponent<RectTransform>();
                _tables[i,j] = tr;
                go.name = (i.ToString() + "-" + j.ToString());
                tr.position = new Vector3(x, y, tr.position.z);
                // The position is set while the cell has no parent, and SetParent with
                // worldPositionStays false keeps it as the local position, so the offsets are
                // relative to _planePos.
                tr.SetParent(_planePos, false);

            }
        }
    }

    //刷新状态
    public void RefurbishState() {
        if (_tables == null)
            return;

        GameDataSave.HeroAttribute heroAttr = GameDataSave.currPlayerData.GetPlayerHeroAttribute();

        for (int i = 0; i != _vertical; ++i) {
            for (int j = 0; j != _horizontal; ++j) {
                var skillCard = _tables[i, j].GetComponent<SkillCard>();
                if (skillCard != null) {
                    //如果技能已解锁
                    if (heroAttr.actionCard.IsUnlock(skillCard._skillId ) ) {
                        skillCard._state = skillCard._state | SkillCard.State.UnLock;
                        skillCard.GetComponent<UnityAI>().Trigger(
                            GameEnum.TriggerSource.Event,
                            ThreadDefine.TriggerSelect._连招技能__已解锁
                        );
                        //如果选择了
                        if (_dragMenu._skillSlotTable.FindIndex(skillCard._skillId) > -1) {
                            skillCard.GetComponent<UnityAI>().Trigger(
                                GameEnum.TriggerSource.Event,
                                ThreadDefine.TriggerSelect._连招技能__已选择
                            );
                        } else {
                            skillCard.GetComponent<UnityAI>().Trigger(
                                GameEnum.TriggerSource.Event,
                                ThreadDefine.TriggerSelect._连招技能__未选择
                            );
                        }
                        
                    } else {
                        // Only cards that hold a skill are marked locked; empty cells get no
                        // trigger in this branch.
                        if ((skillCard._state & SkillCard.State.Have) != 0) {
                            skillCard._state = skillCard._state & (~SkillCard.State.UnLock);
                            skillCard.GetComponent<UnityAI>().Trigger(
                                GameEnum.TriggerSource.Event,
                                ThreadDefine.TriggerSelect._连招技能__未解锁
                            );
                        }
                    }
                }
            }
        }


    }

    //控制器进入
    public void ControlEnter() {
    }

    //点击方法
    public void OnClick() {

    }

    //取消方法
    public void OnCancel() {
    }
}
