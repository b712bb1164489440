/*
 * Tutorial helpers: a static skill-input flag, input locking through TutorialDefineMamge's shared
 * flag, and checks against the player's _heroAttributes list, where a hero counts as unlocked when
 * its name hash matches a stored sid.
 */
using UnityEngine;

public class TuCtrl:MonoBehaviour
{

	/// <summary>
	/// Static, so one value is shared by all instances and persists across scenes.
	/// </summary>
	static bool s_skillAllInput;

	static public void SkillAllInput(bool t)
	{
		s_skillAllInput = t;
	}

	static public bool GetSkillAllInput()
	{
		return s_skillAllInput;
	}

	//禁用操作
	public void LockInput ()
	{

		TutorialDefineMamge.SetSkipColliderTouch (true);

	}

	//解锁操作
	public void UnlockInput ()
	{
		TutorialDefineMamge.SetSkipColliderTouch (false);

	}

	//判断是否解锁了几个英雄 如果是第一次-0  解锁一个就加一个用于mon数值比较
	public int HasUnlockHero ()
	{
	
		// Returns only the entry count, without checking any particular hero.
		return GameDataSave.currPlayerData._heroAttributes.Length;
	}

	public bool IsUnlockHero (string heroName)
	{

		int sid =Animator.StringToHash (heroName);

		for (int index = 0; index != GameDataSave.currPlayerData._heroAttributes.Length; index++) {

			if (GameDataSave.currPlayerData._heroAttributes [index].sid == sid) {
				return true;
			}

		}

		return false;

	}

	/// <summary>
	/// Fires 事件顺序__0 and returns true only when trial is set and no EVE entry exists; otherwise it
	/// returns false without triggering.
	/// </summary>
	public bool CheckEveTrialEvent (bool trial)
	{
	
		if (trial) {

			int heroSid = Animator.StringToHash ("EVE");
			for (int index = 0; index != GameDataSave.currPlayerData._heroAttributes.Length; index++) {

				if (GameDataSave.currPlayerData._heroAttributes [index].sid == heroSid) {
					return false;
				}

			}

			GetComponent<UnityAI>().Trigger (GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件顺序__0);
			return true;
		}

		return false;
		
	}

	/// <summary>
	/// Same rule for YUMIKO, firing 事件顺序__1.
	/// </summary>
	public bool CheckYumikoTrialEvent (bool trial)
	{
		
		if (trial) {
			
			int heroSid = Animator.StringToHash ("YUMIKO");
			for (int index = 0; index != GameDataSave.currPlayerData._heroAttributes.Length; index++) {
				
				if (GameDataSave.currPlayerData._heroAttributes [index].sid == heroSid) {
					return false;
				}
				
			}
			
			GetComponent<UnityAI>().Trigger (GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件顺序__1);
			return true;
		}
		
		return false;
		
	}
}
