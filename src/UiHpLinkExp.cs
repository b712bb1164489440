/*
 * Experience bar that hands an AI and a transform to the ExpUI on its object. A new instance
 * destroys the previous instance's object.
 */
using UnityEngine;

public class UiHpLinkExp : UiHpLink {
	
	private static UiHpLink s_lastUiHpLinkExp = null;
	void Awake()
	{
		if(s_lastUiHpLinkExp!=null)
		{
			Destroy(s_lastUiHpLinkExp.gameObject);
		}
		s_lastUiHpLinkExp = this;
	}
	

	
	/// <summary>
	/// The bar removes itself when the player has no current hero attribute.
	/// </summary>
	void Start()
	{
		GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
		if(heroAttribute == null)
		{
			Destroy(this.gameObject);
		}
	}
	
	public override void Link(DataList param,UnityAI unityAi,bool isRectTransform,Object transformObj,Vector3 offset)
	{
		ExpUI expUi = GetComponent<ExpUI>();
		if(expUi!=null)
		{
			expUi._transformObj = transformObj;
			expUi._unityAi =  unityAi;
		}
	}
}
