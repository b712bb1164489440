/*
 * Parses a JSON ExchangeCodeResult, expands its goods, and passes it to HCDZ获得道具.Create.
 */
using UnityEngine;
using UnityEngine.UI;
using static SdkApi;

public class WaitPay : MonoBehaviour
{
	public void 获得道具(string json){
		var s =JsonUtility.FromJson<ExchangeCodeResult>(json);
		s.ParseGoods ();
		HCDZ获得道具.Create( s);
	}
}
