/*
 * Drives the level-select map before a fight. Awake resets the save data and seeds GameRuntime's
 * player hp and hp bottles from the current hero's prefab and saved attributes. Start moves the
 * selection to the furthest open level or to a remembered index. Input forwards controller codes
 * to the select menu. The static s_defautl_select keeps the menu index between loads of this
 * component, so Start can restore the earlier choice.
 */
using UnityEngine;

public class FightMap : MonoBehaviourInput {

    public Camera _camera;

	public FightUi _fightUiRes;
	public SelectMenu _selectMenu;

    /// <summary>
    /// -1 means no remembered selection; Input overwrites it on every call and Start reads it.
    /// </summary>
    public static int s_defautl_select = -1;

	void Awake () 
    {
		GameDataSave.Rest();
		var playerHero = PlayerHeroData.single.GetHeroDefineForNameSid(GameDataSave.currPlayerData._heroSid);
		var heroAttr = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
		UnityEngine.Object res = UnityEngine.Resources.Load(playerHero.prefabFile);
        UnityEngine.GameObject obj = res as UnityEngine.GameObject;
		// Base hp comes from the prefab's UnityAI; the level bonus below is added only when the
		// level is a valid index into levels.
		GameRuntime.Instance.player.heroHp = obj.GetComponent<UnityAI>().__hp;
		if( heroAttr != null )
		{
			GameRuntime.Instance.player.hpBottle = heroAttr.hpBottle + heroAttr.appendBottle;
			obj.GetComponent<UnityAI>()._unityAiLinkData._userData[4] = heroAttr.hpBottle + heroAttr.appendBottle;
			if( heroAttr.level < playerHero.levels.Length)
			{
				GameRuntime.Instance.player.heroHp += playerHero.levels[heroAttr.level].hp;
			}
		}

        GameRuntime.Instance.startTime = Time.realtimeSinceStartup;
        // These snapshots are taken after the bottle and level bonuses are applied, so they must
        // stay after that block.
        GameRuntime.Instance.player.hpBottleOrg = GameRuntime.Instance.player.hpBottle;
        GameRuntime.Instance.player.heroHpOrg = GameRuntime.Instance.player.heroHp;
	}

    public override void Input(InputControlService.InputCode inputCode)
    {
        if (inputCode == InputControlService.InputCode.A )
        {
            MapLeveInfo info = _selectMenu.current.GetComponent<MapLeveInfo>();
            if (info != null && info.IsOpen() )
            {
                EnterFightScene();

                UnityAI selectAi = _selectMenu.current.GetComponent<UnityAI>();
                if (selectAi != null)
                {
                    GetComponent<UnityAI>().ClearInputControlLink();
                    selectAi.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._选择菜单__点击);
                }
            }
        }
        // Runs for every code, including A after entering the fight, so the remembered index is
        // refreshed on each call.
        _selectMenu.PushInput(inputCode);

      s_defautl_select = _selectMenu.GetCurrentIndex();
    }

    public GameDataSave.SceneState CurrentSceneState()
    {
        MapLeveInfo info = _selectMenu.current.GetComponent<MapLeveInfo>();
        if (info != null)
        {
            return info.GetSceneState();
        }
        return GameDataSave.SceneState.Unknown;
    }

    public void EnterFightScene()
    {
        GameRuntime.Instance.RestSceneSettlement();
    }

	// Use this for initialization
	void Start () 
    {
        GameRuntime.Instance.startTime = Time.realtimeSinceStartup;

        SelectMenuItem next = _selectMenu.current;
        // Walks right while each neighbour has an open MapLeveInfo; for example, with levels 1 to
        // 3 open and 4 closed it stops on 3.
        while (next._right != null)
        {
            var info = next._right.GetComponent<MapLeveInfo>();
            if (info != null && info.IsOpen())
            {
                next = next._right;
            }
            else
            {
                break;
            }
        }

        if (s_defautl_select == -1)
        {
            _selectMenu.ChangeSelect(next);
        }
        else
        {
            SelectMenuItem item = _selectMenu.GetSelectMenuItemIndex(s_defautl_select);
            // A stale index that yields no item falls back to the furthest open level.
            if (item)
            {
                _selectMenu.ChangeSelect(item);
            }
            else
            {
                _selectMenu.ChangeSelect(next);
            }
        }

	}

    public static void SetBackViewSelect()
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
	}




}
