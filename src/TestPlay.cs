using UnityEngine;

public class TestPlay : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Sets the selected hero id to 0.
	/// </summary>
	public void ReHeroSelect() {
		GameDataSave.currPlayerData._heroSid = 0;
	}
}
