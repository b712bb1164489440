using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Respawn record of the current fight: on a respawn point (FHD复活点), it keeps the fight heroes'
/// states as they were when the point was last reached.
/// </summary>
public class BornHero : MonoBehaviour
{
    /// <summary>
    /// Copy of FightLoadCtrl.s_currentFightheroState at the last record; null until one is made.
    /// </summary>
    public static List<FightLoadCtrl.HeroState> s_record;

    /// <summary>
    /// A new fight starts with no record.
    /// </summary>
    public static void Rest()
    {
        s_record = null;
    }

    /// <summary>
    /// Records the current hero states now, whatever was recorded before.
    /// </summary>
    public void ForceRecord()
    {
        s_record = new List<FightLoadCtrl.HeroState>();
        if (FightLoadCtrl.s_currentFightheroState == null)
        {
            return;
        }
        for (int i = 0; i != FightLoadCtrl.s_currentFightheroState.Count; ++i)
        {
            FightLoadCtrl.HeroState heroState = new FightLoadCtrl.HeroState();
            heroState.heroId = FightLoadCtrl.s_currentFightheroState[i].heroId;
            heroState.death = FightLoadCtrl.s_currentFightheroState[i].death;
            s_record.Add(heroState);
        }
    }
}
