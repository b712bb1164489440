/*
 * Runs the defeat screen's hero revive and relay logic. Start logs the fight through SdkApi and
 * marks the player's current hero dead in the shared FightLoadCtrl.s_currentFightheroState list.
 * It then has each slot's UnityAI trigger its state, reorders the slots into alive, dead and
 * locked groups, and clicks the first one. The revive methods clear death flags in that shared
 * list and charge the player's data. They then call UpdateEvent so every slot triggers again to
 * match. The single-hero actions work on _lastReviveHero and do nothing while it is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class Defeat : MonoBehaviour
{

	/// <summary>
	/// Pairs a slot's UnityAI with the hero name whose Animator.StringToHash value is compared with
	/// heroId in the fight list and with sids in player data.
	/// </summary>
	[System.Serializable]
	public class HeroFightState
	{
		public UnityAI ai;
		public string heroName;
	}

	public HeroFightState[] _heroFightStates;

	[HideInInspector]
	public ReviveHero _lastReviveHero;


	/// <summary>
	/// Slot positions captured at Start before reordering; index i of the sorted order is moved to
	/// the i-th captured position.
	/// </summary>
	Vector3[] _bottlePos;
	public Text[] _reviveValue;

	public Text[] _reviveAllValue;

	/// <summary>
	/// Set when at least one unlocked hero is still alive; the next two flags are set only when it
	/// stays false, by whether more than one or exactly one unlocked hero exists.
	/// </summary>
	public bool _有接力;
	public bool _多角色全部死亡;
	public bool _1角色死亡;

	void Start ()
	{
		SdkApi.Single.fightLog (2, FightLoadCtrl.s_sceneId, FightLoadCtrl.s_sceneName, 2, GameDataSave.currPlayerData.GetPlayerHeroAttribute ().level);

		//进入界面直接死亡
		int heroSid = GameDataSave.currPlayerData._heroSid;
		// Only the first entry with the player's hero id is flagged; if the id is absent the list
		// is left unchanged.
		for (int index = 0; index != FightLoadCtrl.s_currentFightheroState.Count; index++) {
			
			if (FightLoadCtrl.s_currentFightheroState [index].heroId == heroSid) {
				FightLoadCtrl.s_currentFightheroState [index].death = true;
				break;
			}
			
		}


		// Runs after the death flag is written so the current hero's slot already triggers its
		// dead state.
		UpdateEvent ();


		_bottlePos = new Vector3[_heroFightStates.Length];
		for (int index = 0; index != _heroFightStates.Length; index++) {
			_bottlePos [index] = _heroFightStates [index].ai.GetComponent<RectTransform> ().position;

		}

		// Filled by three passes whose conditions (alive and unlocked, dead and unlocked, locked)
		// split the slots, so each slot lands once. Example: slots A locked, B dead, C alive give
		// C, B, A, and C moves to A's old position.
		UnityAI[] aiPair = new UnityAI[_heroFightStates.Length];

		// vaild is the write index into aiPair across all three passes; validCnt counts only
		// unlocked heroes from the first two.
		int vaild = 0;
		int validCnt = 0;
		//活着 并解锁
		for (int index = 0; index != _heroFightStates.Length; index++) {

			int sid = UnityEngine.Animator.StringToHash (_heroFightStates [index].heroName);
			if (!IsDeath (sid) && GameDataSave.currPlayerData.IsUnLock ( sid)) {

				_有接力 = true;
				aiPair [vaild] = _heroFightStates [index].ai;
				vaild++;
				validCnt++;

			}

		}

		for (int index = 0; index != _heroFightStates.Length; index++) {
			
			int sid = UnityEngine.Animator.StringToHash (_heroFightStates [index].heroName);
			if (IsDeath (sid)&& GameDataSave.currPlayerData.IsUnLock ( sid)) {
				
				aiPair [vaild] = _heroFightStates [index].ai;
				vaild++;
			    validCnt++;	
			}
			
		}

		// Example: two unlocked heroes, both dead, give validCnt 2 with no relay, so _多角色全部死亡 is
		// set.
		if (validCnt > 1 && ! _有接力) {

		

			_多角色全部死亡 = true;
		}

		if (validCnt == 1 && ! _有接力) {

		
			_1角色死亡 = true;
		}


		for (int index = 0; index != _heroFightStates.Length; index++) {
			
			int sid = UnityEngine.Animator.StringToHash (_heroFightStates [index].heroName);
			if (! GameDataSave.currPlayerData.IsUnLock ( sid)) {
				
				aiPair [vaild] = _heroFightStates [index].ai;
				vaild++;
				
			}
			
		}


		for (int index = 0; index != aiPair.Length; index++) {

			aiPair [index].GetComponent<RectTransform> ().position = _bottlePos [index];
		}

		//invode当前用户
		aiPair[0].Trigger(GameEnum.TriggerSource.Event,ThreadDefine.TriggerSelect._触摸__点击_左键);


		UpdateReviveAllValue ();

	}


	/// <summary>
	/// Sums _unlockSj over dead, unlocked slots and writes it to every _reviveAllValue text.
	/// Example: two dead heroes at 30 and 50 give 80.
	/// </summary>
	public int UpdateReviveAllValue ()
	{
		int valueAmt = 0;
		for (int index = 0; index != _heroFightStates.Length; index++) {


			int sid = Animator.StringToHash (_heroFightStates [index].heroName);
			if (IsDeath (sid) && GameDataSave.currPlayerData.IsUnLock ( sid)) {
				valueAmt += _heroFightStates [index].ai.GetComponent<ReviveHero> ()._unlockSj;
			}
			
		}

		SetReviveAllValue (valueAmt);
		return valueAmt;

	}

	/// <summary>
	/// For each slot, the first matching fight-list entry decides the trigger: dead or alive. A
	/// slot with no entry gets the 未解锁 trigger whatever the player's unlock data says.
	/// </summary>
	public void UpdateEvent ()
	{
		for (int index = 0; index != _heroFightStates.Length; index++) {



			bool findHero = false;
			for (int i = 0; i != FightLoadCtrl.s_currentFightheroState.Count; i++) {
			
				if (FightLoadCtrl.s_currentFightheroState [i].heroId == Animator.StringToHash (_heroFightStates [index].heroName)) {

					if (FightLoadCtrl.s_currentFightheroState [i].death) {

						//死亡
						_heroFightStates [index].ai.Trigger(GameEnum.TriggerSource.Event,ThreadDefine.TriggerSelect._复活__死亡);

					} else {


						//活着
						_heroFightStates [index].ai.Trigger(GameEnum.TriggerSource.Event,ThreadDefine.TriggerSelect._复活__活着);
						
					}

					findHero = true;
					break;
				}



			}

			if(!findHero)
			{

				//未解锁
				_heroFightStates [index].ai.Trigger(GameEnum.TriggerSource.Event,ThreadDefine.TriggerSelect._复活__未解锁);
			}


		}


	}

	/// <summary>
	/// Clears the death flag of every fight-list entry, including ones not shown in a slot, then
	/// retriggers all slots and re-clicks _lastReviveHero if set.
	/// </summary>
	public void ReviveAll ()
	{

		//复活是  修改死亡 公用逻辑
		for (int index = 0; index != FightLoadCtrl.s_currentFightheroState.Count; index++) {
	
			FightLoadCtrl.s_currentFightheroState [index].death = false;
		}
	
		UpdateEvent ();

		if (_lastReviveHero != null) {
			_lastReviveHero.GetComponent<UnityAI> ().Trigger (GameEnum.TriggerSource.Event,ThreadDefine.TriggerSelect._触摸__点击_左键);
		}



	}

    public void ReviveAllAndEvent()
    {

        // The cost is summed before ReviveAll runs, because afterwards nothing is dead and the sum
        // would be 0.
        int value = UpdateReviveAllValue();

        // An exactly equal balance is enough. Example: cost 80 with _sj 100 leaves 20.
        if (value <= GameDataSave.currPlayerData._sj)
        {
            GameDataSave.currPlayerData._sj -= value;

            ReviveAll ();

            GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._复活__所有复活成功);
        }
        else
        {

            GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._解锁英雄__水晶不足);
        }



    }

	/// <summary>
	/// True if any entry with this id is not dead; an id missing from the list gives false.
	/// </summary>
	public bool CheckHeroAlive(int heroSid)
	{
		for (int i = 0; i != FightLoadCtrl.s_currentFightheroState.Count; i++) {

			if (FightLoadCtrl.s_currentFightheroState [i].heroId == heroSid) {

				if(!FightLoadCtrl.s_currentFightheroState [i].death)
				{
					return true;
				}
			}
		}

		return false;
	}

	public HeroFightState FindHeroFightState(int heroSid)
	{

		for (int index = 0; index != _heroFightStates.Length; index++) {
			if (Animator.StringToHash (_heroFightStates [index].heroName) == heroSid) {

				return _heroFightStates [index];
			}
		}

		return null;

	}

	public FightLoadCtrl.HeroState FindHeroState (int heroSid)
	{	
		for (int i = 0; i != FightLoadCtrl.s_currentFightheroState.Count; i++) {

			if (FightLoadCtrl.s_currentFightheroState [i].heroId == heroSid) {

				return FightLoadCtrl.s_currentFightheroState[i];
			}
		}

		return null;

	}

	/// <summary>
	/// Heroes missing from the fight list count as dead, so in Start an unlocked hero with no entry
	/// falls into the dead group.
	/// </summary>
	public bool IsDeath(int heroSid)
	{
		bool death = true;
		FightLoadCtrl.HeroState t = FindHeroState (heroSid);

		if (t != null) {
			return t.death == death;
		}

		return true;

	}



	/// <summary>
	/// 点击复活
	/// </summary>
	public void 点击复活()
	{
		if (_lastReviveHero != null) {

			FightLoadCtrl.HeroState heroState =FindHeroState(Animator.StringToHash(_lastReviveHero._heroName));

			if (heroState != null) {

				// Charges GameDataSave.currSj; an equal balance suffices.
				if(GameDataSave.currSj>= _lastReviveHero._unlockSj)
				{
					GameDataSave.currSj -= _lastReviveHero._unlockSj;	
					//复活成功
					heroState.death = false;


					GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event,ThreadDefine.TriggerSelect._复活__复活成功);

					// Refreshes the slots first, then the selected ReviveHero's own state.
					UpdateEvent ();
					_lastReviveHero.UpdateEvent();


				}else
				{
					//提示不足
					GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event,ThreadDefine.TriggerSelect._解锁英雄__水晶不足);
				}




			}

		}

	}

	public void VIP复活()
	{
		if (_lastReviveHero != null) {
			
			FightLoadCtrl.HeroState heroState =FindHeroState(Animator.StringToHash(_lastReviveHero._heroName));
			
			if (heroState != null) {


				// Spends one _revive count per revive; at zero nothing changes and no trigger
				// fires.
				if(GameDataSave.currPlayerData._revive>0)
				{
					GameDataSave.currPlayerData._revive --;	
					//复活成功
					heroState.death = false;


					GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event,ThreadDefine.TriggerSelect._复活__复活成功);
				
					UpdateEvent ();
					_lastReviveHero.UpdateEvent();




				}



			}
			
		}


	
	}
	/// <summary>
	/// 免费 复活 不考虑可复活次数
	/// </summary>
	public void 单一免费复活()
	{
		if (_lastReviveHero != null) {
			
			FightLoadCtrl.HeroState heroState =FindHeroState(Animator.StringToHash(_lastReviveHero._heroName));
			
			if (heroState != null) {
				
				// No cost or count check; only a matching fight-list entry is required.
				heroState.death = false;
				GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event,ThreadDefine.TriggerSelect._复活__复活成功);
				
				UpdateEvent ();
				_lastReviveHero.UpdateEvent();
				
			}
			
		}
	}


	public void 点击按力()
	{


		if (_lastReviveHero != null) {

			// The relay happens only for an unlocked hero. SwitchHero runs before the success
			// trigger, and no death flag is changed here.
			if(_lastReviveHero.IsUnlockHero())
			{
				_lastReviveHero.SwitchHero();
				GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event,ThreadDefine.TriggerSelect._复活__接力成功);
				
				UpdateEvent ();				
			}


		}

	
	}

	public void SetReviveValue(int v)
	{
		// Writes the same value into every text in the array.
		for (int index = 0; index != _reviveValue.Length; index++) {
		
			_reviveValue[index].text = v.ToString();
		}
	}

	public void SetReviveAllValue(int v)
	{
		for (int index = 0; index != _reviveAllValue.Length; index++) {

			_reviveAllValue[index].text = v.ToString();
		}
	}
}
