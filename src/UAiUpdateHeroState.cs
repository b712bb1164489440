/*
 * Applies saved hero progress to this AI. It finds the attribute and definition by the hash of
 * parameter[0], sets levelAttack and equipAttack, and fires form and color triggers for the
 * current gear and color.
 */
using UnityEngine;

public class UAiUpdateHeroState : UnityAIEvent {

	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
		int playerActionName = Animator.StringToHash((string)parameter[0]);
		GameDataSave.HeroAttribute attribute = GameDataSave.currPlayerData.GetHeroAttributeForSid(playerActionName);
		PlayerHeroData.HeroDefine heroDefine = PlayerHeroData.single.GetHeroDefineForNameSid(playerActionName);
		
		if(attribute==null || heroDefine==null)
		{
			return UAiEventState.ExitEvent;
		}
		
		// A level past the end of the levels table leaves levelAttack unchanged instead of
		// indexing out of range.
		if(attribute.level<heroDefine.levels.Length)
		{
			unityAI.levelAttack = heroDefine.levels[attribute.level].attack;
		}
		
		GameDataSave.HeroEquipA currHeroEquipA = null;
		GameDataSave.HeroColor currHeroColor = null;
		
		for(int j=0;j!=attribute.hEquip.Length;j++)
		{
			if(attribute.equipSid==attribute.hEquip[j].sid)
			{
				currHeroEquipA = attribute.hEquip[j];
				unityAI.equipAttack = currHeroEquipA.addAttck;
				break;
			}
		}
		
		for(int j=0;j!=attribute.hColor.Length;j++)
		{
			if(attribute.colorSid==attribute.hColor[j].sid)
			{
				currHeroColor = attribute.hColor[j];
				break;
			}
		}
		
		if(currHeroEquipA!=null)
		{
			// Each pair fires the base trigger first and then the base offset by the item's
			// triggerType; for example, a triggerType of 2 fires the entry two after the base.
			unityAI.Trigger(GameEnum.TriggerSource.Event,ThreadDefine.TriggerSelect._角色形态__原形,null);
			unityAI.Trigger(GameEnum.TriggerSource.Event,ThreadDefine.TriggerSelect._角色形态__原形+currHeroEquipA.triggerType,null);
		}
		
		if(currHeroColor!=null)
		{
			unityAI.Trigger(GameEnum.TriggerSource.Event,ThreadDefine.TriggerSelect._角色颜色__原色,null);
			unityAI.Trigger(GameEnum.TriggerSource.Event,ThreadDefine.TriggerSelect._角色颜色__原色+currHeroColor.triggerType,null);
		}

		return UAiEventState.ExitEvent;
	}
}
