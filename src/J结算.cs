/*
 * Runs the settlement screen after a stage is cleared. On Start it marks the current scene
 * complete, opens the next scene and area where allowed, checks up to three star conditions
 * against the stats recorded in BalanceTrack, and fills the UI texts. Rewards (caps, crystals,
 * stamina) are not applied at once. They pile up in _addCap, _addSj and _addVit during
 * ShowStarInfo and OnceUpdateAddEvent. AddToGameDataSave then adds them to GameDataSave and saves,
 * which happens when the component is disabled. Each star slot's look is driven by Trigger events
 * sent to its UnityAI in _starList and _奖励AI.
 */
using UnityEngine;
using static ThreadDefine;
public class J结算 : MonoBehaviour 
{
	/// <summary>
	/// _starList, _星, _奖励 and _奖励AI are indexed by star slot, and ShowStarInfo uses slots 0 to 2,
	/// so each needs at least three entries.
	/// </summary>
	public UnityAI[] _starList;

	public UnityEngine.UI.Text[] _星;
	public UnityEngine.UI.Text[] _奖励;
	public UnityAI[] _奖励AI;

	public UnityEngine.UI.Text _通关奖励值;
	public UnityEngine.UI.Text _首通关奖励值;

    public UnityEngine.UI.Text _免费复活次数;

	/// <summary>
	/// When set, Start leaves the next scene state alone. When _禁止增加体力 is set, the flat 10 stamina
	/// for a first clear is skipped.
	/// </summary>
	public bool _禁止开启新关卡;
	public bool _禁止增加体力;

	/// <summary>
	/// Extra caps paid on a first clear, which is when the stored star mask is 0.
	/// </summary>
	public int _首次通关增加瓶盖;

	/// <summary>
	/// Pending rewards gathered during settlement. AddToGameDataSave commits them and resets them
	/// to zero.
	/// </summary>
	private int _addCap = 0;
	private int _addSj = 0;
	private int _addVit = 0;

    void Start()
    {
		C战斗房间设置.SetCurrentSceneState (GameDataSave.SceneState.Complete);
		if(!_禁止开启新关卡)
		{
			// Only None is raised to Explore, so a next scene that is already explored or
			// completed is left unchanged.
			if(C战斗房间设置.GetNextSceneState() == GameDataSave.SceneState.None)
			{
			    C战斗房间设置.SetNextSceneState (GameDataSave.SceneState.Explore);
			}
		}

		if(C战斗房间设置.s_开启新区域)
		{
			if(C战斗房间设置.GetNextAreaState () == GameDataSave.SceneState.None)
			{
				C战斗房间设置.SetNextAreaState (GameDataSave.SceneState.Explore);
			}
		}

		ShowStarInfo ();

		// The hero level stays 0 when there is no hero attribute, so the fight log call still
		// runs.
		int level = 0;
		if (GameDataSave.currPlayerData.GetPlayerHeroAttribute () != null)
			level = GameDataSave.currPlayerData.GetPlayerHeroAttribute ().level;
		SdkApi.Single.fightLog (2, FightLoadCtrl.s_sceneId, FightLoadCtrl.s_sceneName, 1, level);

		// Saves the scene state and star mask written above. The gathered rewards are not in this
		// save; AddToGameDataSave adds and saves them later.
		GameDataSave.SaveAll ();

		_免费复活次数.text = GameDataSave.currPlayerData._revive.ToString ();
    }

	/// <summary>
	/// Sends one event per non-zero reward kind to both the slot's reward UI and its star UI. It
	/// only drives visuals and adds nothing to the totals. It runs for every slot, whether the
	/// condition was met or not.
	/// </summary>
	private void OnceUpdateEvent(UnityAI selft , int start , UnityAI _starAi , BalanceTrack.ObjetData objetData)
	{
		if (objetData.GetCap () > 0)
		{
			_奖励AI[start].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__结算_增加瓶盖 , DataList.singleton);
			_starAi.Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__结算_增加瓶盖 , DataList.singleton);
		}
		
		if(objetData.GetSj () > 0)
		{
			_奖励AI[start].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__结算_增加水晶 , DataList.singleton);
			_starAi.Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__结算_增加水晶 , DataList.singleton);
		}
		
		if (objetData.GetTl () > 0)
		{
			_奖励AI[start].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__结算_增加体力 , DataList.singleton);
			_starAi.Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__结算_增加体力 , DataList.singleton);
		}
	}

	/// <summary>
	/// Pays a slot's reward once its condition is met. A once-only reward is skipped if bit start
	/// of sceneStar is already set. With sceneStar 5 (binary 101), slot 1 gives 5 &amp; 2 = 0 and
	/// is paid, while slot 2 gives 5 &amp; 4 = 4 and is skipped. Rewards that are not once-only are
	/// paid on every clear, and each slot index fires its own trigger on the settlement object.
	/// </summary>
	private void OnceUpdateAddEvent(UnityAI selft , int start , UnityAI _starAi , BalanceTrack.ObjetData objetData , int sceneStar)
	{
		if (objetData.IsOnce () && (sceneStar & (1 << start)) != 0)
			return;

		//显示第一次完成的，或者没有完成过显示这个
		selft.Trigger(GameEnum.TriggerSource.Event , (ThreadDefine.TriggerSelect)(3600 + start) , DataList.singleton);
		_starAi.Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__仅是一次_第一次完成, DataList.singleton);

		// Each reward kind is summed on its own, so one slot can add caps, crystals and stamina
		// together.
		if (objetData.GetCap () > 0)
		{
			_addCap += objetData.GetCap ();
		}

		if(objetData.GetSj () > 0)
		{
			_addSj += objetData.GetSj();
		}

		if (objetData.GetTl () > 0)
		{
			_addVit += objetData.GetTl();
		}
	}

	/// <summary>
	/// Builds the star conditions and reward data, pays and shows the first-clear and per-clear
	/// bonuses, checks each condition, and stores the bit mask of met slots. If no balance data is
	/// recorded it returns before touching any UI.
	/// </summary>
	private void ShowStarInfo()
	{
		if(BalanceTrack.single == null || BalanceTrack.single.balanceData == null)
		return;

		BalanceTrack.ObjetData[] objetData = new BalanceTrack.ObjetData[3];
		objetData[0] = BalanceTrack.ObjetData.Create ();
		objetData[1] = BalanceTrack.ObjetData.Create ();
		objetData[2] = BalanceTrack.ObjetData.Create ();

		// Each slot reads its condition and reward from balanceData at its own offset.
		objetData[0].SetLink(BalanceTrack.single.balanceData , 0);
		objetData[1].SetLink(BalanceTrack.single.balanceData , 10);
		objetData[2].SetLink(BalanceTrack.single.balanceData , 20);



		// Slot 0 is forced to the always-met type, with its text taken from balanceData[0] as a
		// string, so the first star counts as met whenever balance data exists.
		objetData[0].SetDoc((string)BalanceTrack.single.balanceData[0]);
		objetData[0].SetBalanceType(BalanceTrack.BalanceType.任意);

		// once1Data holds the first-clear bonus, and once2Data holds the bonus paid on every
		// clear.
		BalanceTrack.ObjetData once1Data = BalanceTrack.ObjetData.Create ();
		once1Data.SetLink (BalanceTrack.single.balanceData , 100);
		
		BalanceTrack.ObjetData once2Data = BalanceTrack.ObjetData.Create ();
		once2Data.SetLink (BalanceTrack.single.balanceData, 200);



		_星[0].text = objetData[0].GetDoc();
		_星[1].text = objetData[1].GetDoc();
		_星[2].text = objetData[2].GetDoc();
		
		for (int i = 0 ; i != objetData.Length ; i++)
		{
			// The shown reward is the sum of all three kinds. For example, 5 caps, 0 crystals and
			// 2 stamina shows 7.
			int visResult = objetData[i].GetCap () + objetData[i].GetSj () + objetData[i].GetTl ();
			
			_奖励[i].text = visResult.ToString ();
		}

		// _continue is the slot index and rises once in every case, so it stays equal to i.
		// _finish is the bit mask of met slots and starts with bit 0 set. _next counts met slots.
		int _next = 0;
		int _continue = 0;
		int _finish = 1;

		bool _once = false;

		// A stored mask of 0 is treated as the first clear of this scene.
		int sceneStar = C战斗房间设置.GetSceneStar ();

		if (sceneStar == 0 && !_once)
		{
			_once = true;
			GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__通关_第一次 , DataList.singleton);
			if(!_禁止增加体力)
				_addVit += 10;
			_addCap += _首次通关增加瓶盖;
			// Only one kind of first-clear bonus is paid and shown, picked in this order: stamina,
			// then crystals, else caps (which may be 0).
			if(once1Data.GetTl () > 0)
			{
				_addVit += once1Data.GetTl ();
				_首通关奖励值.text = once1Data.GetTl ().ToString();
				GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__首通关_体力显示 , DataList.singleton);
			}
			else if(once1Data.GetSj () > 0)
			{
				_addSj += once1Data.GetSj ();
				_首通关奖励值.text = once1Data.GetSj ().ToString();
				GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__首通关_水晶显示 , DataList.singleton);
			}
			else
			{
				_首通关奖励值.text = once1Data.GetCap().ToString();
				_addCap += once1Data.GetCap ();
				
				GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__首通关_瓶盖显示 , DataList.singleton);
			}
		}

		// The per-clear bonus uses the same stamina, crystal, cap order and is paid at every
		// settlement, the first clear included.
		GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__通关_非第一次 , DataList.singleton);	
		if(once2Data.GetTl () > 0)
		{
			_addVit += once2Data.GetTl ();
			_通关奖励值.text = once2Data.GetTl ().ToString();
			GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__通关_体力显示 , DataList.singleton);
		}
		else if(once2Data.GetSj () > 0)
		{
			_addSj += once2Data.GetSj ();
			_通关奖励值.text = once2Data.GetSj ().ToString();
			GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__通关_水晶显示 , DataList.singleton);
		}
		else
		{
			_通关奖励值.text = once2Data.GetCap().ToString();
			_addCap += once2Data.GetCap ();
			GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__通关_瓶盖显示 , DataList.singleton);
		}
		
		for (int i = 0 ; i != objetData.Length ; i++)
		{
			// A once-only slot already set in the stored mask is marked as done before, ahead of
			// checking its condition.
			if (objetData[i].GetBalanceType () != BalanceTrack.BalanceType._无 && (sceneStar & (1 << _continue)) != 0 && objetData[i].IsOnce ())
			{
				_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__仅是一次_非第一次完成 , DataList.singleton);
			}

			OnceUpdateEvent(GetComponent<UnityAI>() , _continue , _starList[_continue] , objetData[i]);

			// Each case opens the star and tests its condition. On success it sets bit _continue
			// in _finish and pays the reward through OnceUpdateAddEvent. On failure it shows the
			// shortfall state and pays nothing. The _无 type hides the slot instead. The % 32 keeps
			// the shift inside an int.
			switch (objetData[i].GetBalanceType())
			{
			case BalanceTrack.BalanceType._无:
				_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__关闭 , DataList.singleton);
				_continue++;
				break;
			case BalanceTrack.BalanceType.任意:
				_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__打开 , DataList.singleton);
				_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__满足 , DataList.singleton);
				
				_next++;
				// With slots 0 and 2 met, _finish becomes 1 | 1 | 4 = 5.
				_finish |=(1 << (_continue % 32));

				OnceUpdateAddEvent(GetComponent<UnityAI>() , _continue , _starList[_continue] , objetData[i] , sceneStar);

				_continue++;
				break;
			case BalanceTrack.BalanceType._限时通关:
				_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__打开 , DataList.singleton);
				if(_限时通关(objetData[i]))
				{
					_next++;
					_finish |=(1 << (_continue % 32));
					_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__满足 , DataList.singleton);
					OnceUpdateAddEvent(GetComponent<UnityAI>() , _continue , _starList[_continue] , objetData[i] , sceneStar);
				}
				else
				{
					_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__不足 , DataList.singleton);
				}
				_continue++;
				break;
			case BalanceTrack.BalanceType._血量高于百分通关:
				_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__打开 , DataList.singleton);
				if(_血量高于百分通关(objetData[i]))
				{
					_next++;
					_finish |=(1 << (_continue % 32));
					_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__满足 , DataList.singleton);
					OnceUpdateAddEvent(GetComponent<UnityAI>() , _continue , _starList[_continue] , objetData[i] , sceneStar);
				}
				else
				{
					_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__不足 , DataList.singleton);
				}
				_continue++;
				break;
			case BalanceTrack.BalanceType._使用某个角色通关:
				_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__打开 , DataList.singleton);
				if(_使用某个角色通关(objetData[i]))
				{
					_next++;
					_finish |=(1 << (_continue % 32));
					_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__满足 , DataList.singleton);
					OnceUpdateAddEvent(GetComponent<UnityAI>() , _continue , _starList[_continue] , objetData[i] , sceneStar);
				}
				else
				{
					_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__不足 , DataList.singleton);
				}
				_continue++;
				break;
			case BalanceTrack.BalanceType._场景杀几个怪物以上:
				_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__打开 , DataList.singleton);
				// The kill count must reach its threshold (>=). The roll, jump, attack and
				// hits-taken counts below must stay strictly under theirs.
				if(BalanceTrack.single._场景杀 >= objetData[i].GetInt())
				{
					_next++;
					_finish |=(1 << (_continue % 32));
					_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__满足 , DataList.singleton);
					OnceUpdateAddEvent(GetComponent<UnityAI>() , _continue , _starList[_continue] , objetData[i] , sceneStar);
				}
				else
				{
					_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__不足 , DataList.singleton);
				}
				_continue++;
				break;
			case BalanceTrack.BalanceType._翻滚次数低于多少:
				_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__打开 , DataList.singleton);
				if(BalanceTrack.single._翻滚次数 < objetData[i].GetInt())
				{
					_next++;
					_finish |=(1 << (_continue % 32));
					_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__满足 , DataList.singleton);
					OnceUpdateAddEvent(GetComponent<UnityAI>() , _continue , _starList[_continue] , objetData[i] , sceneStar);
				}
				else
				{
					_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__不足 , DataList.singleton);
				}
				_continue++;
				break;
			case BalanceTrack.BalanceType._跳跃次数低于多少:
				_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__打开 , DataList.singleton);
				if(BalanceTrack.single._跳跃次数 < objetData[i].GetInt())
				{
					_next++;
					_finish |=(1 << (_continue % 32));
					_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__满足 , DataList.singleton);
					OnceUpdateAddEvent(GetComponent<UnityAI>() , _continue , _starList[_continue] , objetData[i] , sceneStar);
				}
				else
				{
					_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__不足 , DataList.singleton);
				}
				_continue++;
				break;
			case BalanceTrack.BalanceType._攻击次数低于多少:
				_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__打开 , DataList.singleton);
				if(BalanceTrack.single._攻击次数 < objetData[i].GetInt())
				{
					_next++;
					_finish |=(1 << (_continue % 32));
					_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__满足 , DataList.singleton);
					OnceUpdateAddEvent(GetComponent<UnityAI>() , _continue , _starList[_continue] , objetData[i] , sceneStar);
				}
				else
				{
					_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__不足 , DataList.singleton);
				}
				_continue++;
				break;
			case BalanceTrack.BalanceType._受击数低于多少:
				_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__打开 , DataList.singleton);
				if(BalanceTrack.single._受击数 < objetData[i].GetInt())
				{
					_next++;
					_finish |=(1 << (_continue % 32));
					_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__满足 , DataList.singleton);
					OnceUpdateAddEvent(GetComponent<UnityAI>() , _continue , _starList[_continue] , objetData[i] , sceneStar);
				}
				else
				{
					_starList[_continue].Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__不足 , DataList.singleton);
				}
				_continue++;
				break;
			}
		}

		// The mask of met slots is written as the current scene's star record.
		C战斗房间设置.SetCurrentSceneStar (_finish);
	}

	/// <summary>
	/// Elapsed time is Time.fixedTime minus the recorded start time, in seconds, and finishing
	/// exactly on the limit passes. For example, a start of 10, now 70 and a limit of 90 gives 60
	/// &lt;= 90, which is true.
	/// </summary>
	public bool _限时通关(BalanceTrack.ObjetData objectData)
	{
		float time = Time.fixedTime - BalanceTrack.single._startTime;
		//计算用时
		float needTime = objectData.GetFloat();
		if(time <= needTime)
			return true;
		return false;
	}
	
	/// <summary>
	/// The threshold is a whole percentage turned into a fraction, so a value of 50 needs an
	/// HpScale of at least 0.5. With no scene player the condition fails.
	/// </summary>
	public bool _血量高于百分通关 (BalanceTrack.ObjetData objectData)
	{
		UnityAI player = GetComponent<UnityAI>().sceneNodeManage.scenePlayer;
		
		if(player == null)
			return false;
		
		//计算血量
		
		if(player.HpScale >= objectData.GetInt()/100f)
			return true;
		return false;
	}
	
	/// <summary>
	/// The set string is hashed with Animator.StringToHash and compared with the stored hero sid,
	/// so the two match only when the sid holds that same hash.
	/// </summary>
	public bool _使用某个角色通关(BalanceTrack.ObjetData objectData)
	{
		int sid = Animator.StringToHash(objectData.GetString());
		
		if(GameDataSave.currPlayerData._heroSid == sid)
			return true;
		return false;
	}

	/// <summary>
	/// Opens the first count stars and closes the rest. Count is clamped to the list length, so
	/// count 2 with three stars opens 0 and 1 and closes 2, and count 0 or below closes all.
	/// </summary>
	public  void SetStarCount(int count)
	{
		int max = Mathf.Min (_starList.Length , count);

		for (int i = 0 ; i != _starList.Length ; i++)
		{
			if(i < max)
			{
				_starList[i].Trigger(GameEnum.TriggerSource.Event , TriggerSelect._事件触发__打开 , DataList.singleton);
			}
			else
			{
				_starList[i].Trigger(GameEnum.TriggerSource.Event , TriggerSelect._事件触发__关闭 , DataList.singleton);
			}
		}
	}

	/// <summary>
	/// Commits the pending rewards. Zeroing them afterwards means a repeat call, such as the one
	/// from OnDisable, adds nothing a second time.
	/// </summary>
	public void AddToGameDataSave()
	{
		GameDataSave.currSj += _addSj;
		GameDataSave.currCap += _addCap;
		GameDataSave.currPlayerData._VIT += _addVit;
		
		_addCap = 0;
		_addVit = 0;
		_addSj = 0;

		GameDataSave.SaveAll ();
	}

	/// <summary>
	/// Rewards are committed whenever the settlement object is disabled, and that includes when it
	/// is destroyed while active.
	/// </summary>
	void OnDisable()
	{
		AddToGameDataSave ();
	}
}
