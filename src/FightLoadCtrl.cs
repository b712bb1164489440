/*
 * Sets up a fight scene. Awake records each unlocked hero in s_currentFightheroState, resets hero
 * spawning and scene settlement, loads the prefab named by s_chapterResFile unless s_chapterRes is
 * already set, instantiates it, and reports the fight start to SdkApi. Start then takes 10 _VIT,
 * or fires the UnityAI low-_VIT trigger instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightLoadCtrl : MonoBehaviour 
{
	static   public GameObject s_chapterRes = null;
	static   public string s_chapterResFile = null;
	public Camera _defaultCamera;
	public GameObject _InControlRes ;
	public bool _noDecIVT = false;

	static	public int s_sceneId ;
	static 	public string s_sceneName;

	public class HeroState
	{
		public int heroId;
		public bool death;
	}
	static public List<HeroState> s_currentFightheroState;
	void Awake()
	{
		s_currentFightheroState = new List<HeroState>();
		for (int i=0; i!=PlayerHeroData.single.heroDefines.Length; ++i)
		{
			// Hero IDs are Animator.StringToHash of the define's name, which is the same hash
			// passed to IsUnLock.
			int s = Animator.StringToHash (PlayerHeroData.single.heroDefines[i].name);
			if (GameDataSave.currPlayerData.IsUnLock (s))
			{
				HeroState heroState = new HeroState ();
				heroState.heroId = s;
				s_currentFightheroState.Add(heroState);
			}
		}
		BornHero.Rest ();

		GameRuntime.Instance.RestSceneSettlement();

		if( s_chapterRes == null && s_chapterResFile!=null)
		{
			s_chapterRes =(GameObject)UnityEngine.Resources.Load( s_chapterResFile, typeof(GameObject)) as GameObject;
		}
		
		LoadChapter ();

		
		
		if (SdkApi.Single != null)
		{
			GameDataSave.HeroAttribute HA = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
			// The level reported to SdkApi defaults to 1 when the player has no hero attribute.
			int level = 1;
			
			if (HA != null)
			{
				level = HA.level;
			}
			
			SdkApi.Single.fightLog(1, s_sceneId, s_sceneName, 1, level);
		}
	}

	void Start()
	{
		// The nested ifs form one condition: _VIT is charged only when _vip is null and _noDecIVT
		// is false.
		if (GameDataSave.currPlayerData._vip == null)
		if (!_noDecIVT)
		{
			if (GameDataSave.currPlayerData._VIT < 10)
			{
				GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__体力不足);
			}
			else
			{
				GameDataSave.currPlayerData._VIT -= 10;
			}
		}
	}


	void Update()
	{

	}

	public void LoadChapter()
	{
		
		_defaultCamera.enabled = false;
		
		// s_chapterRes is cleared after use, so each preloaded prefab is instantiated once, and
		// the next Awake reloads it from s_chapterResFile.
		if (s_chapterRes == null)
			return;
		
		GameObject chapterRes = s_chapterRes;
		s_chapterRes = null ;
		
		GameObject chapterObject = Instantiate(chapterRes) as GameObject;
		MapNodeSceneCtrl tMapNodeSceneCtrl = chapterObject.GetComponent<MapNodeSceneCtrl>();

		s_sceneName = tMapNodeSceneCtrl._sceneName;
		s_sceneId = tMapNodeSceneCtrl._sceneId;
		
		chapterObject.transform.position = Vector3.zero;
	}
}
