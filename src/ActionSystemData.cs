using UnityEngine;
using System;
/// <summary>
/// 英雄连招数据
/// Per hero: the action cards (skills) it can buy and play, the recommended combos, and the hero
/// prefab shown in the combo preview.
/// </summary>
public class ActionSystemData : MonoBehaviour
{
    [Serializable]
    public class ActionItem
    {
        /// <summary>
        /// ActPlay plays an animator state; Indicator jumps to or calls a group of an AI thread.
        /// </summary>
        public enum AiType
        {
            ActPlay,
            Indicator,
        }
        public int id;
        public Sprite view;
        public int cap;         // 价格（瓶盖）
        public AiType aiType;
        public DataList data;
    }

    [Serializable]
    public struct RecommendGroup
    {
        public int[] _actionId;
    }

    [Serializable]
    public class HeroAction
    {
        public string heroName;
        public int heroNameSid;
        public GameObject _viewHeroRes;
        public ActionItem[] actionItems;
        public RecommendGroup[] recommendGroup;

        /// <summary>
        /// The item with this id, or null when the hero has none.
        /// </summary>
        public ActionItem GetActionItem(int id)
        {
            return DataArray.Find(actionItems, a => a.id == id);
        }
    }

    public HeroAction[] heroActions;
    static ActionSystemData s_actionSystemData;
    /// <summary>
    /// Created on first access from the data/ActionSystemData prefab and kept across scene loads.
    /// </summary>
    public static ActionSystemData single
    {
        get
        {
            if (s_actionSystemData == null)
            {
                GameObject g = Resources.Load("data/ActionSystemData") as GameObject;
                GameObject actionSystemDataStanceObject = Instantiate(g);
                DontDestroyOnLoad(actionSystemDataStanceObject);
                s_actionSystemData = actionSystemDataStanceObject.GetComponent<ActionSystemData>();
            }
            return s_actionSystemData;
        }
    }

    /// <summary>
    /// Returns the first entry whose heroNameSid matches, or null when none does.
    /// </summary>
    public static HeroAction GetHeroActionForHeroNameSid(int sid)
    {
        return DataArray.Find(single.heroActions, h => h.heroNameSid == sid);
    }

    /// <summary>
    /// All items of the hero in display order; empty when the hero has none.
    /// </summary>
    public static ActionItem[] GetActionItemForHero(int sid)
    {
        HeroAction heroAction = GetHeroActionForHeroNameSid(sid);
        if (heroAction == null || heroAction.actionItems == null)
            return new ActionItem[0];
        return heroAction.actionItems;
    }

    /// <summary>
    /// The hero's item whose id is the card's skill id, or null.
    /// </summary>
    public static ActionItem GetActionItemForHeroSlotPos(int sid, int skillId)
    {
        HeroAction heroAction = GetHeroActionForHeroNameSid(sid);
        if (heroAction == null)
            return null;
        return heroAction.GetActionItem(skillId);
    }
}
