/*
 * Component whose Buy method forwards to GameDataSave.Vip.Create with no arguments.
 */
using UnityEngine;

public class VipBuy : MonoBehaviour {
	public string _编号;

	//购买钱 --
	public void Buy(){
		GameDataSave.Vip.Create ();
	}
}
