/*
 * Message box whose AddVIT refills the player's vitality to its current maximum.
 */
using UnityEngine;

public class VITMGS : MessageBoxUI {
	//购买体力--

	void Start() {

	}

	public void AddVIT() {
		GameDataSave.currPlayerData._VIT = GameDataSave.currPlayerData._MVIT;
	}
}
