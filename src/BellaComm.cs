/*
 * Reads and writes the current hero's live hp-bottle count. When there is no saved attribute
 * record, reads fall back to the hero definition's bottle count, or to 0 if neither exists.
 */
using UnityEngine;

public class BellaComm : MonoBehaviour {

    public int getHpB()
    {
		GameDataSave.HeroAttribute heroAttr = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
		if( heroAttr != null )
		{
			return heroAttr.realTimeHpB;
		}
		var playerHero = PlayerHeroData.single.GetHeroDefineForNameSid(GameDataSave.currPlayerData.GetCurrentHeroSid());
		if( playerHero != null )
		{
			return playerHero.hpBottle;
		}
		return 0;
    }

    public void setHpB(int hpB)
    {
		GameDataSave.HeroAttribute heroAttr = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
		// With no attribute record this silently does nothing, so the fallback value from getHpB
		// is never stored.
		if( heroAttr != null )
		{
			heroAttr.realTimeHpB = hpB;
		}
    }
}
