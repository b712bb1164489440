/*
 * Boss health bar that binds the Hp and HpInfoLink components on its object to a UnityAI, an
 * anchor transform and an offset.
 */
using UnityEngine;

public class UiHpLinkBoss : UiHpLink {
	private static UiHpLink s_lastUiHpLinkBoss = null;

	/// <summary>
	/// Only one boss bar exists at a time: a new one destroys the whole GameObject of the previous
	/// one.
	/// </summary>
	void Awake()
	{
		if(s_lastUiHpLinkBoss!=null)
		{
			Destroy(s_lastUiHpLinkBoss.gameObject);
		}
		s_lastUiHpLinkBoss = this;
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
			// An empty name in parameter 5 keeps the existing name, while the bottle count is
			// always set from userData slot 4.
			string unitName = (string)param[5];
			if(!unitName.Equals(string.Empty))
			{
				hpInfoLink.SetShowName(unitName);
				hpInfoLink.SetName(unitName);
			}
			hpInfoLink.SetBottle((int)(unityAI.userData[4]));
		}
	}
}
