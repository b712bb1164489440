/*
 * Parses the JSON into ExchangeCodeResult, calls ParseGoods, then passes the result to
 * HCDZ获得道具.Create.
 */
using UnityEngine;
using static SdkApi;

public class 获得物品调用 : MonoBehaviour
{
    public void 获得物品(string json)
    {
        var getGoods = JsonUtility.FromJson<ExchangeCodeResult>(json);
        getGoods.ParseGoods();
        HCDZ获得道具.Create(getGoods);
    }
}
