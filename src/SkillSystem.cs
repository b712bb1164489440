/*
 * Sets up the skill screen's preview hero and saves its action choices. Awake stores this instance
 * in the static single, clones the current hero's preview prefab under _heroPos, and hands its
 * UnityAI to the drag menu, the recommend panel, the hero view control and the follow camera.
 * OnDisable and Close both copy into the hero attribute either the preview group held in
 * UAiAtionViewPlay.s_viewAtion or, in recommend mode, a recommended group. Only Close then writes
 * the data out. BuySingleSkill opens a purchase window for the card held in s_lastKillCard.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillSystem : MonoBehaviour
{
    public GameObject _heroPos;

    [HideInInspector]
    public UnityAI _viewHeroAi;
    public SkillRecommend _skillRecommend;
    public DragMenu _dragMenu;
    public ViewTable _viewTable;
    public ViewCameraFollw _viewCameraFollw;

    
    static SkillSystem s_skillSystem;
    public static SkillSystem single { get { return s_skillSystem; } }

    public Text[] _buyValues;

    public static SkillCard s_lastKillCard;
    // Use this for initialization
    void Awake()
    {
        s_skillSystem = this;

        var heroAction = ActionSystemData.GetHeroActionForHeroNameSid(GameDataSave.currPlayerData._heroSid);

        
        // With no action data for this hero, no preview is created and _viewHeroAi stays null,
        // which SkillSlotTable checks before triggering it.
        if (heroAction != null)
        {
            GameObject hero = (GameObject)Instantiate(heroAction._viewHeroRes);

            hero.transform.SetParent(_heroPos.transform, false);

            _viewHeroAi = hero.GetComponent<UnityAI>();
            _dragMenu._viewHeroAi = _viewHeroAi;

            _skillRecommend._viewHeroAi = _viewHeroAi;

            // The view control is optional, but the follow camera always gets the hero as its
            // target.
            HeroViewCtrl heroViewCtrl = _viewHeroAi.GetComponent<HeroViewCtrl>();
            if (heroViewCtrl != null)
            {
                heroViewCtrl._viewCameraFollw = _viewCameraFollw;
            }

            _viewCameraFollw._heroObject = _viewHeroAi.gameObject;

        }
    }
    void Start()
    {

    }
    void ManualSaveToCustomAction()
    {
        GameDataSave.HeroAttribute HeroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (HeroAttribute != null)
        {
            // Copies entry j into both the custom and the manual lists, so both must be at least
            // as long as s_viewAtion. Nothing is written to storage here.
            for (int j = 0; j != UAiAtionViewPlay.s_viewAtion.Length; j++)
            {
                HeroAttribute.actionCard.customAction.actions[j] = UAiAtionViewPlay.s_viewAtion[j];
                HeroAttribute.actionCard.manual[j] = UAiAtionViewPlay.s_viewAtion[j];
            }
        }
    }
    void RecommendSaveToCustomAction()
    {
        GameDataSave.HeroAttribute HeroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (HeroAttribute != null)
        {
            ActionSystemData.HeroAction heroAction = ActionSystemData.GetHeroActionForHeroNameSid(HeroAttribute.sid);


            // Runs only while the stored recommend index is within recommendGroup. It then takes
            // the recommend panel's last valid index and copies that group's ids into
            // customAction.actions, leaving manual as it is.
            if (heroAction.recommendGroup.Length > HeroAttribute.actionCard.recommend)
            {
                HeroAttribute.actionCard.recommend = _skillRecommend.lastValidViewRecommendIndex();
                int[] group = heroAction.recommendGroup[HeroAttribute.actionCard.recommend]._actionId;
                for (int j = 0; j != group.Length; j++)
                {
                    HeroAttribute.actionCard.customAction.actions[j] = group[j];
                }
            }
        }
    }
    /// <summary>
    /// Recommend runs after manual only when manual mode is not selected, so customAction then holds
    /// the recommended group whenever that branch runs. The data is then written out.
    /// </summary>
    public void Close()
    {
        ManualSaveToCustomAction();
        GameDataSave.HeroAttribute HeroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (HeroAttribute == null || HeroAttribute.actionCard._select != GameDataSave.UserSelect.manual)
            RecommendSaveToCustomAction();
        GameDataSave.SaveAll();
    }
    void OnDisable()
    {
        GameDataSave.HeroAttribute HeroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (HeroAttribute != null)
        {
            // Unlike Close, this only updates the in-memory hero attribute, and in manual mode it
            // copies nothing from the recommended groups.
            if (HeroAttribute.actionCard._select == GameDataSave.UserSelect.manual)
                ManualSaveToCustomAction();
            else
                RecommendSaveToCustomAction();
        }
    }
    public void ShowBuyWindow()
    {
        _skillRecommend.ShowBuyWindow();
    }
    public void BuySingleSkill()
    {
        if (s_lastKillCard != null)
        {
            // No window opens when no card is held or when the card's skill id has no action item
            // for the current hero.
            ActionSystemData.ActionItem item = ActionSystemData.GetActionItemForHeroSlotPos(GameDataSave.currPlayerData._heroSid, s_lastKillCard._skillId);
            if (item != null)
            {
                GameObject window = (GameObject)Instantiate(s_lastKillCard._购买窗口资源);

                MgsBuySkill buySkill = window.GetComponent<MgsBuySkill>();
                buySkill._skillCard = s_lastKillCard;
                if (buySkill._title != null)
                {
                    buySkill._title.text = "购买";
                }
                if (buySkill._info != null)
                {
                    // The info text shows the item's cap value; title and info are optional on the
                    // window prefab.
                    buySkill._info.text = item.cap.ToString();
                }

                buySkill._actionItem = item;
            }
        }

    }
    public void ShowBuyValue(int value)
    {
        for (int i = 0; i != _buyValues.Length; i++)
        {
            _buyValues[i].text = value.ToString();
        }
    }
}
