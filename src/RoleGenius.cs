/*
 * Holds a hero's talent bonuses. Apply resets them to defaults, walks the hero's chosen talent
 * items, clamps each to an existing level and passes that level's values to Trigger, which adds
 * them to the matching field. Attack scales a hit's attack by the low-HP and full-HP factors and
 * may heal on hit, and FixedUpdate heals every five seconds when that bonus is set. Apply is the
 * only place that sets _playerAi, so it must run before Attack or a timed heal.
 */
using System;
using UnityEngine;
using static ThreadDefine;
using DataCenter;
using LuaInterface;

public class RoleGenius : MonoBehaviour {
	/// <summary>
	/// //Hp上限提高{}點
	/// </summary>
	[HideInInspector] public int _增加HP上限;
	/// <summary>
	/// 攻击力增加{}点
	/// </summary>
	[HideInInspector] public int _增加攻击力;
	/// <summary>
	/// //恢复药水的效果提高{}%
	/// </summary>
	[HideInInspector] public int _提高血瓶的回复量;
	/// <summary>
	/// //药水最多携带数量提高{}格
	/// </summary>
	[HideInInspector] public int _增加血瓶数量 ;
	/// <summary>
	/// //瓶盖掉落的数量提高{}倍
	/// </summary>
	[HideInInspector] public float _增加瓶盖掉落数量;
	/// <summary>
	/// //触发回复药水的概率提高10%。
	/// </summary>
	[HideInInspector] public float _增加礼包掉落概率;
	/// <summary>
	/// //获得经验提高10%。
	/// </summary>
	[HideInInspector] public float _增加获得经验值;
	/// <summary>
	///  每击杀一只敌人HP回复{}点
	/// </summary>
	[HideInInspector] public int _击杀敌人回复生命值;
	/// <summary>
	/// 击中敌人回复生命的机率
	/// </summary>
	[HideInInspector] public float _击中敌人回复生命机率;
	/// <summary>
	/// 击中敌人回复生命值
	/// </summary>
	[HideInInspector] public int _击中敌人回复生命值;
	/// <summary>
	/// //每5秒回复少量HP
	/// </summary>
	[HideInInspector] public int _毎五秒回复少量生命值;
	/// <summary>
	/// //HP满的时候提高攻击力
	/// </summary>
	[HideInInspector] public float _HP满的时候提高攻击力;
	/// <summary>
	///  //频死时提高攻击力
	/// </summary>
	[HideInInspector] public float _频死的时候提高攻击力;
	/// <summary>
	/// 移动速度提高
	/// </summary>
	[HideInInspector] public float _增加移动速度;
	/// <summary>
	/// 攻击速度提高
	/// </summary>
	[HideInInspector] public float _增加攻击速度;
	/// <summary>
	/// 頻死比例
	/// </summary>
	[HideInInspector] public float _频死;
	private UnityAI _playerAi;
	private float _五秒计时;
	/// <summary>
	/// The two attack factors used in Attack start at 1.0, so they leave attack unchanged. Additive
	/// bonuses start at 0. _频死 is the HP fraction, 0.2, at or below which the low-HP factor
	/// applies.
	/// </summary>
	void Awake(){
		_频死 = 0.2f;
		_增加HP上限 = 0;
		_增加攻击力 = 0;
		_提高血瓶的回复量 = 0;
		_增加血瓶数量 = 0;
		_增加瓶盖掉落数量 = 1.0f;
		_增加礼包掉落概率 = 1.0f;
		_增加获得经验值 = 1.0f;
		_击杀敌人回复生命值 = 0;
		_击中敌人回复生命机率 = 0;
		_击中敌人回复生命值 = 1;
		_毎五秒回复少量生命值 = 0;
		_HP满的时候提高攻击力 = 1.0f;
		_频死的时候提高攻击力 = 1.0f;
		_增加移动速度 = 0;
		_增加攻击速度 = 0;
	}
	/// <summary>
	/// 应用角色的天赋信息
	/// </summary>
	/// <param name='heroAttribute'>
	/// Hero attribute.
	/// </param>
	public void Apply(GameDataSave.HeroAttribute heroAttribute){
		// Calling Awake first resets every bonus, so a second Apply rebuilds the totals instead of
		// stacking on the old ones.
		Awake();
		_playerAi = GetComponent<UnityAI>();
		if(heroAttribute == null)
			return;
		HeroGeniusData.EditorHeroGenius gameHeroGenius = HeroGeniusData.GetHeroGeniusForHeroNameSid(heroAttribute.sid);
		if(gameHeroGenius != null && heroAttribute.geniusItem != null){
			for(int i=0;i!=heroAttribute.geniusItem.Length;++i){
				int currSelectLevel = heroAttribute.geniusItem[i].GetSelectLevel();
				int horizontal = heroAttribute.geniusItem[i].horizontal;
				int verticalSelect =  heroAttribute.geniusItem[i].selectId;
				HeroGeniusData.EditorVertical editorVertical =gameHeroGenius.horizontals[horizontal].verticals[verticalSelect];
				// A level past the last clamps to the last. An empty level array gives -1 and is
				// skipped, as is a negative selection.
				currSelectLevel = Math.Min(editorVertical.level.Length-1,currSelectLevel);
				if(currSelectLevel < editorVertical.level.Length && currSelectLevel >= 0){
					DataList dl = editorVertical.level[currSelectLevel].levelValue;
					Trigger(editorVertical.geniusType,dl);
					// Each applied level updates the fields here and is also sent to the UnityAI,
					// with the talent type as an int and the same values.
					_playerAi.Trigger(GameEnum.TriggerSource.Event,ThreadDefine.Trigger.Genius,(int)editorVertical.geniusType,dl);
				}
			}
		}
	}
	/// <summary>
	/// 咬牙
	/// </summary>
	/// <param name='currentAnimatorAI'>
	/// Current animator A.
	/// </param>
	public void Attack(ref AnimatorAI currentAnimatorAI){
		// Rounds up after scaling: ATK 11 with a factor of 1.15 gives 12.65, stored as 13. While
		// _频死 is below 1, the two checks cannot both apply to one hit.
		if(_playerAi.HpScale <= _频死){
			currentAnimatorAI.depositHitData._ATK = Mathf.CeilToInt(currentAnimatorAI.depositHitData._ATK * _频死的时候提高攻击力 );
		}
		if(_playerAi.HpScale >= 1f){
			currentAnimatorAI.depositHitData._ATK = Mathf.CeilToInt(currentAnimatorAI.depositHitData._ATK * _HP满的时候提高攻击力) ;
		}
		if(_playerAi.sceneNodeManage.scenePlayer != null){
			UnityAI target = _playerAi.sceneNodeManage.scenePlayer.unityAiAcetes.unityAI;
			// The heal goes to the scene player's UnityAI. With a chance of 0.25, roughly a
			// quarter of hits heal by _击中敌人回复生命值.
			if(_击中敌人回复生命机率 >= UnityEngine.Random.Range(0f,1f)){
				target.HP += _击中敌人回复生命值;
			}
		}
		
	}
	/// <summary>
	/// 触发器类型
	/// </summary>
	/// <param name='geniusEnum'>
	/// Genius enum.
	/// </param>
	/// <param name='parameter'>
	/// Parameter.
	/// </param>
	public void Trigger(ThreadDefine.GeniusEnum geniusEnum,DataList parameter){
		// Each case reads parameter[0] as an int or a float to match its field and adds it. Types
		// not listed change nothing.
		switch(geniusEnum){
		case ThreadDefine.GeniusEnum._增加HP上限:
			_增加HP上限 += (int)parameter[0];
			break;
		case ThreadDefine.GeniusEnum._增加攻击力:
			_增加攻击力 += (int)parameter[0];
			break;
		case ThreadDefine.GeniusEnum._提高血瓶的回复量:
			_提高血瓶的回复量 += (int)parameter[0];
			break;
		case ThreadDefine.GeniusEnum._增加血瓶数量:
			_增加血瓶数量 += (int)parameter[0];
			break;
		case ThreadDefine.GeniusEnum._增加瓶盖掉落数量:
			_增加瓶盖掉落数量 += (float)parameter[0];
			break;
		case ThreadDefine.GeniusEnum._增加礼包掉落概率:
			_增加礼包掉落概率 += (float)parameter[0];
			break;
		case ThreadDefine.GeniusEnum._增加获得经验值:
			_增加获得经验值 += (float)parameter[0];
			break;
		case ThreadDefine.GeniusEnum._击杀敌人回复生命值:
			_击杀敌人回复生命值 += (int)parameter[0];
			break;
		case ThreadDefine.GeniusEnum._击中敌人有机率回复生命值:
			// This type uses two values: the chance at index 0 and the heal amount at index 1.
			_击中敌人回复生命机率 += (float)parameter[0];
			_击中敌人回复生命值 +=  (int)parameter[1];
			break;
		case ThreadDefine.GeniusEnum._毎五秒回复少量生命值:
			_毎五秒回复少量生命值 += (int)parameter[0];
			break;
		case ThreadDefine.GeniusEnum._HP满的时候提高攻击力:
			_HP满的时候提高攻击力 += (float)parameter[0];
			break;
		case ThreadDefine.GeniusEnum._频死的时候提高攻击力:
			_频死的时候提高攻击力 += (float)parameter[0];
			break;
		case ThreadDefine.GeniusEnum._增加移动速度:
			// This case and the next assign rather than add, so with several entries of one type
			// only the last counts.
			_增加移动速度 = (float)parameter[0];
			break;
		case ThreadDefine.GeniusEnum._增加攻击速度:
			_增加攻击速度 = (float)parameter[0];
			break;
		default:
			break;
		}
	}
	void Start () {
		
	}

	void FixedUpdate () {
		if( _毎五秒回复少量生命值 != 0 ){
			// The timer resets to 0 rather than subtracting 5, so time past the 5 seconds is
			// dropped. With no scene player, no heal is given but the timer still resets.
			_五秒计时 += Time.fixedDeltaTime;
			if(_五秒计时 >= 5f)
			{
				_五秒计时 = 0f;
				if(_playerAi.sceneNodeManage.scenePlayer != null){
					UnityAI target = _playerAi.sceneNodeManage.scenePlayer.unityAiAcetes.unityAI;
					target.HP += _毎五秒回复少量生命值;
				}
			}
				
		}
	}
}
