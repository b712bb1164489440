/*
 * Holds per-hero talent tables nested as hero, horizontal entries, vertical entries and levels,
 * where each level carries a cost and a DataList of values. The static single property loads the
 * data prefab from Resources on first use. It instantiates that prefab, keeps it across scene
 * loads and caches its component, and every lookup goes through it.
 */
using UnityEngine;
using System;
/// <summary>
/// 英雄天赋数据
/// </summary>
public class HeroGeniusData : MonoBehaviour
{
    [Serializable]
    public struct EditorHorizontal
    {
        public string  _sdk编号;
        public GameDataSave.UnlockValue  unlock;
        public EditorVertical[] verticals;
    }

    [Serializable]
    public struct EditorVertical
    {
        public ThreadDefine.GeniusEnum geniusType;
        public Sprite view;
        public int nameLid;
        public int descLid;
        public EditorLevel[] level;
    }

    [Serializable]
    public struct EditorLevel
    {
        public int CapExpend;
        public DataList levelValue;  // 该等级的相关值
    }

    [Serializable]
    public class  EditorHeroGenius
    {
        public string heroName;
        public int heroNameSid;
        public EditorHorizontal[] horizontals;
    }

    public EditorHeroGenius[] heroGeniuses;
    static HeroGeniusData s_heroGeniusData;
    public static HeroGeniusData single
    {
        get
        {
            if (s_heroGeniusData == null)
            {
                // The prefab must exist at this Resources path and carry this component for the
                // cached instance to be built.
                GameObject g = Resources.Load("data/HeroGeniusData") as GameObject;
                GameObject heroGeniusDataStanceObject = Instantiate(g);
                DontDestroyOnLoad(heroGeniusDataStanceObject);
                s_heroGeniusData = heroGeniusDataStanceObject.GetComponent<HeroGeniusData>();
            }
            return s_heroGeniusData;
        }
    }

    public static EditorHeroGenius GetHeroGeniusForHeroNameSid(int sid)
    {
        // Linear scan that returns the first hero whose heroNameSid matches, or null when none
        // does.
        for (int i = 0; i != single.heroGeniuses.Length; i++)
        {
            if (single.heroGeniuses[i].heroNameSid == sid)
                return single.heroGeniuses[i];
        }
        return null;
    }
}
