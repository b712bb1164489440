/*
 * Shows (type 0) or hides (type 1) the fight UI. The UI comes from the current fight level's scene
 * controller when that is set, else from the AI's scene manager; a null UI or any other type does
 * nothing.
 */
using UnityEngine;

public class UAiFightUIShowAndHide : UnityAIEvent
{
	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		FightUi fu = null;
		if( FightLevel.currentFightLevelItem != null && FightLevel.currentFightLevelItem._nodeSceneCtrl != null ) {
			fu = FightLevel.currentFightLevelItem._nodeSceneCtrl.fightUiAi;
		} else {
			fu = unityAI.sceneNodeManage.fightUiAi;
		}
		
		switch ((int)parameter[0])
		{
			case 0:
				if (fu != null) fu.gameObject.SetActive(true);
				break;
			case 1:
				if (fu != null) fu.gameObject.SetActive(false);
				break;
		}

		
		return UAiEventState.ExitEvent;
	}
}
