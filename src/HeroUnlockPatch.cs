/*
 * Checks a hero, named by string and hashed with Animator.StringToHash, against save data: is it
 * the current hero, and does the player hold its attributes?
 */
using UnityEngine;
using static ThreadDefine;

public class HeroUnlockPatch : MonoBehaviour
{
	
	public HeroUnlockPatch()
	{
		
	}
	
	public bool EqualSelect(string heroName)
	{
		if(GameDataSave.currPlayerData._heroSid == Animator.StringToHash(heroName) )
			return true;
		else
			return false;
			
	}
	public bool CheckUnlcokHero(string heroName){
		if(GameDataSave.currPlayerData.GetHeroAttributeForSid( Animator.StringToHash(heroName) ) == null)
			return false;
		return true;
	}
	
	
}
