/*
 * Forwards upgrade and max-level queries for the current genius card to the HeroGenius singleton.
 */
using UnityEngine;

public class UpgradeCurret : MonoBehaviour {
		void Start () {
		
	}
	
		void Update () {
		
	}

	public bool Upgrade(){
		return HeroGenius.single.UpgradeCurrenGeniusCard ();
	}

	public bool IsMaxLevel(){
		return HeroGenius.single.IsMaxLevelCurrenGeniusCard ();
	}
}
