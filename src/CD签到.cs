/*
 * Regenerates the current player's stamina (_VIT) from real elapsed time, one point per full 90
 * seconds since the stored vitTime, capped at _MVIT. It then saves. Before that, Vip签到 runs the
 * player's _vip object, and 当前天数 exposes a stored counter.
 */
using UnityEngine;
using System;

public class CD签到 : MonoBehaviour
{

    /// <summary>
    /// Logs the absolute time span between now and a hard-coded timestamp.
    /// </summary>
    void testTime()
    {
        DateTime dt = DateTime.Now;
        TimeSpan ts2 = new TimeSpan(System.Convert.ToDateTime(string.Format("{0}-{1}-{2} 23:59:59", 2017, 6, 3)).Ticks);
        TimeSpan ts = new TimeSpan(dt.Ticks); //实例化TimeSpan对象，TimeSpan对象表示一个时间间隔   
        TimeSpan ts3 = ts2.Subtract(ts).Duration();
        Debug.Log(ts3);
    }

    public void Vip签到()
    {
        // Do receives this object's UnityAI. A false result clears _vip, so later calls skip it.
        if (GameDataSave.currPlayerData._vip != null && GameDataSave.currPlayerData._vip.Do(GetComponent<UnityAI>()) == false)
        {
            GameDataSave.currPlayerData._vip = null;
        }

        DateTime dt = DateTime.Now;

        TimeSpan ts2 = new TimeSpan(GameDataSave.currPlayerData.vitTime.Ticks);
        TimeSpan ts = new TimeSpan(dt.Ticks); //实例化TimeSpan对象，TimeSpan对象表示一个时间间隔   
        // Duration makes the gap absolute, so a vitTime in the future also counts as elapsed time.
        TimeSpan ts3 = ts2.Subtract(ts).Duration(); //ts3时间间隔的绝对值   


        if (ts3.TotalSeconds > 90)
        {
            // Example: 200 seconds elapsed gives 200 / 90 = 2.22, floored to 2 points, with 20
            // seconds carried over.
            int vat = Mathf.FloorToInt((float)ts3.TotalSeconds / 90);
            // Stamina already at or above the cap is not raised, but vitTime still advances below.
            if (GameDataSave.currPlayerData._VIT < GameDataSave.currPlayerData._MVIT)
            {
                GameDataSave.currPlayerData._VIT += vat;
                if (GameDataSave.currPlayerData._VIT > GameDataSave.currPlayerData._MVIT)
                {
                    GameDataSave.currPlayerData._VIT = GameDataSave.currPlayerData._MVIT;
                }
            }
            // Saved only when more than 90 seconds passed; vitTime moves forward, keeping the leftover seconds.
            GameDataSave.currPlayerData.vitTime = dt.AddSeconds(-(ts3.TotalSeconds % 90));
            GameDataSave.SaveAll();
        }
    }

    public int 当前天数()
    {
        // Returns field g of _sign unchanged.
        return GameDataSave.currPlayerData._sign.g;
    }
}
