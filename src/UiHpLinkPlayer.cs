/*
 * Player health bar that binds Hp and HpInfoLink to the player's UnityAI and shows one icon per
 * chosen genius item. As with the boss bar, a new instance destroys the previous one's object, and
 * all item slots start hidden.
 */
using UnityEngine;

public class UiHpLinkPlayer : UiHpLink {
	private static UiHpLink s_lastUiHpLinkPlayer = null;

	public RectTransform[] _itemPos;

	[HideInInspector]
	public UnityAI _playerAi;

	void Awake()
	{
		if(s_lastUiHpLinkPlayer!=null)
		{
			Destroy(s_lastUiHpLinkPlayer.gameObject);
		}
		s_lastUiHpLinkPlayer = this;

		for(int i=0;i!=_itemPos.Length;i++)
		{
			_itemPos[i].gameObject.SetActive(false);
		}
	}
	
	
	
	public override void Link(DataList param,UnityAI unityAI,bool isRectTransform,Object transformObj,Vector3 offset)
	{
		Hp hp = GetComponent<Hp>();
		if(hp!=null)
		{
			hp.SetUnityAI(unityAI);
			hp._isRectTransform = isRectTransform;
			hp._transformObj = transformObj;
			hp._offset = new Vector3();
			hp._offset.x = offset.x;
			hp._offset.y = offset.y;
			hp._offset.z = offset.z;
		}

		HpInfoLink hpInfoLink = GetComponent<HpInfoLink>();
		if(hpInfoLink!=null)
		{
			string name =(string) param[5];
			// The shown name is the hero definition's display name, looked up by the hash of
			// parameter 5, while SetName receives the raw name.
			string tName = PlayerHeroData.single.GetHeroDefineForNameSid(Animator.StringToHash(name))._名称;

			hpInfoLink.SetShowName(tName);
			hpInfoLink.SetName(name);
			hpInfoLink.SetBottle((int)(unityAI.userData[4]));
		}

		CreateGeniusUI(unityAI);
	}

	public void CreateGeniusUI(UnityAI unityAI)
	{
		GameDataSave.HeroAttribute attr = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
		if(attr != null)
		{
			if((attr.geniusItem != null) && (attr.geniusItem.Length > 0))
			{
				HeroGeniusData.EditorHeroGenius geniusData = HeroGeniusData.GetHeroGeniusForHeroNameSid(attr.sid);
				// Slot i shows genius item i, so _itemPos needs at least as many entries as
				// geniusItem. Each item's horizontal and selectId pick the vertical whose view
				// sprite is displayed.
				for(int i = 0; i != attr.geniusItem.Length; ++i)
				{
					int horizontal = attr.geniusItem[i].horizontal;
					int line = attr.geniusItem[i].selectId;
					HeroGeniusData.EditorVertical vertical = geniusData.horizontals[horizontal].verticals[line];

					_itemPos[i].GetComponent<HpGeniusItem>()._view.sprite = vertical.view;

					_itemPos[i].gameObject.SetActive(true);
				}
			}
		}
	}
}
