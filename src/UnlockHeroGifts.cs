/*
 * Grants three fixed heroes, each identified by the Animator hash of its name. For each hero not
 * already owned, it creates the hero, unlocks it at level 9, saves and resets the player data, and
 * asks the hero selection and info panels to refresh.
 */
using UnityEngine;

public class UnlockHeroGifts : MonoBehaviour
{
	public void UnlockAllHero ()
	{
		Unlock (Animator.StringToHash ("EVE"));
		Unlock (Animator.StringToHash ("YUMIKO"));
		Unlock (Animator.StringToHash ("CORA"));
	}

	void Unlock (int heroSid)
	{
		int pSid = heroSid;
		// A hero already in _heroAttributes is skipped entirely, with no save and no UI refresh.
		for (int i = 0; i != GameDataSave.currPlayerData._heroAttributes.Length; ++i) {
			if (GameDataSave.currPlayerData._heroAttributes [i].sid == pSid) {
				return;
			}
		}
		GameDataSave.HeroAttribute play = (PlayerHeroData.CreateHeroAttribute (pSid));
		if (play != null) {
			GameDataSave.currPlayerData.UlockHero (pSid);
			GameDataSave.currPlayerData.GetHeroAttributeForSid (pSid).level = 9;
		}
		// The save runs even when CreateHeroAttribute returned null.
		GameDataSave.SaveAll ();
		GameDataSave.Rest ();

		//更新UI显示
		if (HeroSelect.single != null) {
			// HeroInfoPlane.single is used unchecked, so it must exist whenever HeroSelect.single
			// does.
			HeroSelect.single.GetComponent<UnityAI> ().Trigger (GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新, null);
			HeroInfoPlane.single.GetComponent<UnityAI> ().Trigger (GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新, null);
			HeroInfoPlane.single.GetComponent<UnityAI> ().Trigger (GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__解锁, null);
		}
	}
}
