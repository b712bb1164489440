using System;
using UnityEngine;

/// <summary>
/// 后台计时: the stamina clock. It runs on its own object for the whole game (created with the
/// player data) and gives one stamina point every 90 s of real time, up to _MVIT.
/// </summary>
public class TimeBackstage : MonoBehaviour
{
    /// <summary>
    /// Seconds passed in the current 90 s period.
    /// </summary>
    public static float s_deltaTime = 0;

    private static TimeBackstage s_timeBackstage;

    public static void Create()
    {
        if (s_timeBackstage == null)
        {
            GameObject go = new GameObject("TimeBackstage");
            DontDestroyOnLoad(go);
            s_timeBackstage = go.AddComponent<TimeBackstage>();
        }
    }

    void Update()
    {
        s_deltaTime += Time.unscaledDeltaTime;
        while (s_deltaTime >= GameDataSave.VitSeconds)
        {
            s_deltaTime -= GameDataSave.VitSeconds;
            GameDataSave.HeroSlot playerData = GameDataSave.currPlayerData;
            if (playerData._VIT < playerData._MVIT)
            {
                playerData._VIT += 1;
            }
            // vitTime follows the clock, so CD签到 only counts the time the game was not running.
            playerData.vitTime = DateTime.Now;
        }
    }
}
