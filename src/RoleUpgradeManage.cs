/*
 * Runs a role upgrade menu: input is throttled by _inputLockTime, A spends cap through Upgrade,
 * and other codes go to SelectMenu. The cap text follows GameDataSave.currCap, and role names load
 * lazily from an XML resource.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RoleUpgradeManage : MonoBehaviourInput {
	public string _fightRoleName;
	public RoleUpgradeItem[] _root;
	public float _inputLockTime = 0.1f;
	public Text _sceneCap;

	private int _lastSceneCap;
	private float _inputWaitTime;
	private SelectMenu _selectMenu;
	private static RoleName s_roleNames;

	void Awake(){
		_lastSceneCap = -1;
		_selectMenu = GetComponent<SelectMenu>();
		// Moved far off to the side at x = -30000.
		transform.position = new Vector3(-30000,0,0);
	}

	void Start () {
		
	}

	void Update () {
		if(_sceneCap!=null && _lastSceneCap!=GameDataSave.currCap){
			_lastSceneCap = GameDataSave.currCap;
			_sceneCap.text = GameDataSave.currCap.ToString();
		}
	}

	void OnDisable(){
		
	}
	
	[Serializable]
	public class RoleName{
		public string[] names;
		public int[] sid;
	}

	/// <summary>
	/// A missing or undeserialisable resource gives empty arrays, so lookups just return null.
	/// </summary>
	public static RoleName roleNames {
		get{ 
			if (s_roleNames == null) {
				TextAsset config = Resources.Load("data/RoleNames") as TextAsset;
				if(config != null){
					s_roleNames = XmlSerialiazeObject.DeserializeXML(config.text,typeof(RoleName)) as RoleName;
				}
				if( s_roleNames == null){
					s_roleNames = new RoleName();
					s_roleNames.names = new string[0];
					s_roleNames.sid = new int[0];
				}
			}
			return s_roleNames;
		}
		set{ s_roleNames = value; }
	}

	/// <summary>
	/// sid and names are parallel arrays: with sid {3,7} and names {"a","b"}, sid 7 returns "b"; an
	/// unknown sid returns null.
	/// </summary>
	public static string GetRoleNameForSid(int sid){
		for (int i = 0; i != roleNames.sid.Length; ++i) {
			if(roleNames.sid[i] == sid)
				return roleNames.names[i];
		}
		return null;
	}

	/// <summary>
	/// After any accepted input, others are ignored for _inputLockTime; an input at 5.0 s with 0.1
	/// blocks until 5.1 s.
	/// </summary>
	public override void Input(InputControlService.InputCode inputCode){
		if ( _inputWaitTime > Time.time )
			return;
		_inputWaitTime = Time.time+_inputLockTime;

		
		if( _selectMenu != null ){ 
			switch(inputCode){
			case InputControlService.InputCode.A:
				_selectMenu.ButtionEffect();
				Upgrade();
				break;
			case InputControlService.InputCode.None:
				// None clears the lock, so the next real input is taken at once.
				_inputWaitTime = 0;
				break;
			default:
				_selectMenu.PushInput(inputCode);break;
			}
		}
	}

	/// <summary>
	/// Only an unlocked role below its max level can upgrade; the price is
	/// levelData[currentLevel].upgradeValue, so cap 50 and price 30 leave 20 and raise the level by
	/// one. Too little cap fires the shortage trigger instead.
	/// </summary>
	public void Upgrade(){
		RoleUpgradeItem item = _selectMenu.current.GetComponent<RoleUpgradeItem>();
		if( item != null && item._roleInfo.unlock && item._roleInfo.currentLevel < item._roleInfo.maxLevel){
			if( GameDataSave.currCap >= item._roleInfo.levelData[item._roleInfo.currentLevel].upgradeValue){
				GameDataSave.currCap -= item._roleInfo.levelData[item._roleInfo.currentLevel].upgradeValue;
				item._roleInfo.currentLevel ++;
				item.UpdateCurrentLevel(false);
				item.UpdateBranch(true);
				item.UpdateUpgradeValue();
				UnityAI ai = item.GetComponent<UnityAI>();
				if( ai!=null)
					ai.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._升级UI__升级);
			}else{
				UnityAI ai = item.GetComponent<UnityAI>();
				if( ai!=null)
					ai.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._升级UI__瓶盖不足);
			}
		}
	}

	public void ShowDispose(){
		UnityAI ai = GetComponent<UnityAI>();
		if( ai != null && ai.sceneNodeManage.fightUiAi != null)
			ai.sceneNodeManage.fightUiAi.gameObject.SetActive(false);
	}
}
