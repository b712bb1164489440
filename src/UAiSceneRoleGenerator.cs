/*
 * Spawns a new role (a level monster, the player's hero, or a prefab) in place of the AI that runs
 * this event. The spawned role takes over that AI's shared UnityAiAcetes, facing, parent and
 * position. FirstUpdate reads a mode from parameter 0, loads the role through one of the two
 * loadLevelRole overloads or a direct Instantiate, and then applies level, attack, HP, drop-cap,
 * trigger and track settings from fixed parameter slots. When loading fails, the running AI's HP
 * is set to 0. A static flag can switch all spawning off.
 */
using SLua;
using UnityEngine;
using System.Linq;
using System;
using LuaInterface;

//生成角色对象
[CallGenerate.SLua.Outside]
public class UAiSceneRoleGenerator : UnityAIEvent
{
    /// <summary>
    /// Static, so one value is shared by every generator event; while it is true, FirstUpdate exits
    /// before spawning anything.
    /// </summary>
    private static bool s_disableGenerator = false;

    //英雄对象生成
    public static UnityAI CreateHero(UnityAI mainAi,int sid)
    {
        // Hero stats come from two sources: the saved per-hero attribute record, which may be null
        // for a hero with no saved data, and the static hero definition, which holds the prefab.
        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetHeroAttributeForSid(sid);
        PlayerHeroData.HeroDefine hd = PlayerHeroData.single.GetHeroDefineForNameSid(sid);
        // Instantiates the hero prefab and moves it onto mainAi; a null result means the prefab
        // was missing, and loadLevelRole has already set mainAi's HP to 0.
        UnityAI ai = loadLevelRole(mainAi, hd);
        if (ai == null)
            return null;
        // Attack and max HP are computed from the hero sid before HP is filled at the end, so the
        // final HP equals the computed maximum.
        ai.CalculateAttack(sid);
        ai.CalculateMaxHP(sid);
        //血瓶数量
        RoleGenius genius = ai.GetComponent<RoleGenius>();
        // The potion count is 2 plus any bonus from the RoleGenius component, but never more than
        // the player owns; for example, a bonus of 1 with _bottle 2 gives Min(3, 2) = 2, stored in
        // userData slot 4.
        if (genius != null)
        {
            int bl = 2 + genius._增加血瓶数量;
            bl = Mathf.Min(bl, GameDataSave.currPlayerData._bottle);
            ai.userData[4] = bl;
        }
        else
        {
            // Without a RoleGenius component, the base count of 2 is still capped by the player's
            // stock, so _bottle 0 yields 0.
            int bl = 2;
            bl = Mathf.Min(bl, GameDataSave.currPlayerData._bottle);
            ai.userData[4] = bl;
        }

        // A hero with no saved attribute record starts at level 0.
        if (heroAttribute != null)
        {
            ai.level = heroAttribute.level;
        }
        else
        {
            ai.level = 0;
        }
        if (ai != null)
        {
            ai.unityAiAcetes.roleType = UnityAiAcetes.RoleType.Hero;
            //装备设置
            GameDataSave.HeroEquipA eqA = null;
            // Equipment and colour are found by matching the record's selected sid against each
            // entry; if nothing matches, they stay null and no form or colour trigger fires.
            GameDataSave.HeroColor cl = null;
            if (heroAttribute != null)
            {
                //遍历寻找装备
                for (int i = 0; i != heroAttribute.hEquip.Length; i++)
                {
                    if (heroAttribute.equipSid == heroAttribute.hEquip[i].sid)
                    {
                        eqA = heroAttribute.hEquip[i];
                        break;
                    }
                }
                //遍历寻找颜色
                for (int i = 0; i != heroAttribute.hColor.Length; i++)
                {
                    if (heroAttribute.colorSid == heroAttribute.hColor[i].sid)
                    {
                        cl = heroAttribute.hColor[i];
                        break;
                    }
                }
            }
            if (eqA != null)
            {
                // The form-reset trigger fires before the equipment-specific one, which is the
                // fixed offset 2900 plus the equipment's triggerType cast to a TriggerSelect.
                ai.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._角色形态__原形, null);
                ai.Trigger(GameEnum.TriggerSource.Event, (ThreadDefine.TriggerSelect)(2900 + eqA.triggerType), null);
            }
            if(cl != null)
            {
                // The colour works like the form: the reset trigger fires first, then the fixed
                // offset 2800 plus the colour's triggerType.
                ai.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._角色颜色__原色, null);
                ai.Trigger(GameEnum.TriggerSource.Event, (ThreadDefine.TriggerSelect)(2800 + cl.triggerType), null);
            }
            // Runs after the form and colour triggers, once the hero's setup is complete.
            ai.UpdateTirggerBoxLastPos();
        }
        ai.HP = ai.maxHP;
        return ai;
    }

    /// <summary>
    /// Static switch checked at the start of FirstUpdate; setting it on any path disables every
    /// instance of this event.
    /// </summary>
    public static bool disableGenerator
    {
        get
        {
            return s_disableGenerator;
        }
        set
        {
            s_disableGenerator = value;
        }
    }

    /// <summary>
    /// parameter 0 selects the mode: 0 spawns a level role from RoleInfo, 1 spawns the current
    /// hero, 2 instantiates a prefab with optional overrides, and 3 instantiates a plant prefab
    /// with forced overrides; any other value spawns nothing. Every path returns ExitEvent, so the
    /// event finishes in one update.
    /// </summary>
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        if (disableGenerator)
            return UAiEventState.ExitEvent;
        //data0 类型
        switch (parameter[0]._intV)
        {
            case 0:
                {
                    //Create Role
                    if (parameter[1]._intV == -1)
                        return UAiEventState.ExitEvent;
                    // parameter 1 is the role sid, and -1 has already returned early; an unknown
                    // sid gives a null RoleInfo and lands in the else branch that zeroes this AI's
                    // HP.
                    GameDataSave.RoleInfo roleInfo = GameDataSave.GetRoleInfoForRoleSid(parameter[1]._intV);
                    UnityAI ai;
                    if (roleInfo != null)
                    {
                        // A null result means no level data or no loadable prefab; the overload
                        // has already zeroed the HP, and it is set to 0 again here.
                        ai = loadLevelRole(unityAI, roleInfo);
                        if (ai == null)
                        {
                            unityAI.HP = 0;
                            Debug.Log("lost");
                        }
                        if (ai != null)
                        {
                            ai.unityAiAcetes.roleType = UnityAiAcetes.RoleType.Monster;
                            // This level is provisional, because the override block below always
                            // replaces it with parameter 7 minus one.
                            ai.level = roleInfo.currentLevel;
                            //攻击触发
                            if (parameter[102].toggle)
                            {
                                // When toggle 102 is on, slot 100 is the trigger and slot 101 its
                                // argument, both fired on the new role.
                                ai.Trigger(GameEnum.TriggerSource.Event, (ThreadDefine.Trigger)(int)parameter[100], (int)parameter[101], null);
                            }
                            //缓存
                            if ((bool)parameter[10])
                            {
                                // When flag 10 is set, the name in slot 11 is hashed to find a
                                // custom track; the new role gets an ExistTrack component that is
                                // registered in that track's list, and nothing is registered if no
                                // track exists for the hash.
                                int hash = Animator.StringToHash((string)parameter[11]);
                                var track = UnityAiAcetes.GetExistTrackCustom(hash);
                                if (track != null)
                                {
                                    var instance = ai.gameObject.AddComponent<UnityAiAcetes.ExistTrack>();
                                    track.existTracks.Add(instance);
                                }
                            }
                            ai.UpdateTirggerBoxLastPos();
                        }
                        if (ai != null)
                        {
                            //自定义逻辑
                            if ((float)parameter[5] > 0)
                            {
                                // Slots 5 and 6 override attack and max HP only when positive, so
                                // 0 keeps the prefab's values; a max-HP override also refills HP.
                                ai.levelAttack = (float)parameter[5];
                            }
                            if ((int)parameter[6] > 0)
                            {
                                ai.maxHP = (int)parameter[6];
                                ai.HP = ai.maxHP;
                            }
                            // Slot 7 is a one-based level stored zero-based and clamped, so 5
                            // becomes 4 and 0 becomes -1, clamped to 0.
                            ai.level = (int)parameter[7]-1;
                            if (ai.level < 0)
                            {
                                ai.level = 0;
                            }

                            //生命间隔
                            int cap = (int)parameter[8];
                            if (cap >0)
                            {
                                var instance = ai.gameObject.AddComponent<DropCapTrack>();
                                instance._cap = cap;
                            }
                        }
                        else
                        {
                            Debug.LogError("error load Role");
                        }
                    }
                    else
                    {
                        unityAI.HP = 0;
                        Debug.Log("lost");
                    }

                    break;
                }
            case 1:
                {
                    // The hero mode uses the player's current hero sid and applies no attack, HP,
                    // level or cap overrides, only the trigger and track settings.
                    UnityAI ai = CreateHero(unityAI, GameDataSave.currPlayerData._heroSid);
                    if (ai == null)
                        break;
                    //攻击触发
                    if (parameter[102].toggle)
                    {
                        ai.Trigger(GameEnum.TriggerSource.Event, (ThreadDefine.Trigger)(int)parameter[100], (int)parameter[101], null);
                    }
                    //缓存
                    if ((bool)parameter[10])
                    {
                        int hash = Animator.StringToHash((string)parameter[11]);
                        var track = UnityAiAcetes.GetExistTrackCustom(hash);
                        if (track != null)
                        {
                            var instance = ai.gameObject.AddComponent<UnityAiAcetes.ExistTrack>();
                            track.existTracks.Add(instance);
                        }
                    }
                    ai.UpdateTirggerBoxLastPos();
                    break;
                }
            case 2: //json的生成 预制体生成
                {
                    // In mode 2, parameter 1 holds the prefab object; if the clone is not a
                    // GameObject or has no UnityAI, the running AI's HP is zeroed.
                    if (parameter[1]._objectV == null)
                        return UAiEventState.ExitEvent;
                    GameObject obj = GameObject.Instantiate(parameter[1]._objectV) as GameObject;
                    UnityAI ai = obj ? obj.GetComponent<UnityAI>() : null;
                    if (ai == null)
                    {
                        unityAI.HP = 0;
                        Debug.Log("lost");
                    }
                    if (ai != null)
                    {
                        // The new role takes over the shared UnityAiAcetes, and the acetes is
                        // pointed back at it, so code that resolves a role through
                        // unityAiAcetes.unityAI reaches the new body.
                        ai.unityAiAcetes = unityAI.unityAiAcetes;
                        ai.unityAiAcetes.unityAI = ai;
                        ai.face = unityAI.face;
                        ai.transform.SetParent(unityAI.transform.parent);
                        ai.transform.position = unityAI.transform.position;
                        ai.unityAiAcetes.roleType = UnityAiAcetes.RoleType.Monster;
                        //额外参数设置
                        ai.level = (int)parameter[7];
                        if ((float)parameter[5] > 0)
                        {
                            ai.levelAttack = (float)parameter[5];
                        }
                        if ((int)parameter[6] > 0)
                        {
                            ai.maxHP = (int)parameter[6];
                            ai.HP = ai.maxHP;
                        }
                        //生命间隔
                        int cap = (int)parameter[8];
                        if (cap > 0)
                        {
                            var instance = ai.gameObject.AddComponent<DropCapTrack>();
                            instance._cap = cap;
                        }

                        //攻击触发
                        if (parameter[102].toggle)
                        {
                            ai.Trigger(GameEnum.TriggerSource.Event, (ThreadDefine.Trigger)(int)parameter[100], (int)parameter[101], null);
                        }
                        //缓存
                        if ((bool)parameter[10])
                        {
                            int hash = Animator.StringToHash((string)parameter[11]);
                            var track = UnityAiAcetes.GetExistTrackCustom(hash);
                            if (track != null)
                            {
                                var instance = ai.gameObject.AddComponent<UnityAiAcetes.ExistTrack>();
                                track.existTracks.Add(instance);
                            }
                        }
                        ai.UpdateTirggerBoxLastPos();
                    }
                    break;
                }
            case 3: //植物生成
                {
                    // Mode 3 shares the instantiate-and-take-over steps of mode 2.
                    if (parameter[1]._objectV == null)
                        return UAiEventState.ExitEvent;
                    GameObject obj = GameObject.Instantiate(parameter[1]._objectV) as GameObject;
                    UnityAI ai = obj ? obj.GetComponent<UnityAI>() : null;
                    if (ai == null)
                    {
                        unityAI.HP = 0;
                        Debug.Log("lost");
                    }
                    if (ai != null)
                    {
                        ai.unityAiAcetes = unityAI.unityAiAcetes;
                        ai.unityAiAcetes.unityAI = ai;
                        ai.face = unityAI.face;
                        ai.transform.SetParent(unityAI.transform.parent);
                        ai.transform.position = unityAI.transform.position;
                        ai.unityAiAcetes.roleType = UnityAiAcetes.RoleType.Monster;
                        //额外参数设置
                        ai.levelAttack = (float)parameter[5];
                        ai.maxHP = (int)parameter[6];
                        ai.level = (int)parameter[7] - 1;
                        if (ai.level < 0)
                        {
                            ai.level = 0;
                        }
                        ai.HP = ai.maxHP;
                        //攻击触发
                        if (parameter[102].toggle)
                        {
                            ai.Trigger(GameEnum.TriggerSource.Event, (ThreadDefine.Trigger)(int)parameter[100], (int)parameter[101], null);
                        }
                        //缓存
                        if ((bool)parameter[10])
                        {
                            int hash = Animator.StringToHash((string)parameter[11]);
                            var track = UnityAiAcetes.GetExistTrackCustom(hash);
                            if (track != null)
                            {
                                var instance = ai.gameObject.AddComponent<UnityAiAcetes.ExistTrack>();
                                track.existTracks.Add(instance);
                            }
                        }
                        ai.UpdateTirggerBoxLastPos();
                    }
                    break;
                }
        }
        // Unknown modes fall through to here, and the event ends after one update.
        return UAiEventState.ExitEvent;
    }


    //新编辑器生成
    static UnityAI loadLevelRole(UnityAI mainAi,PlayerHeroData.HeroDefine heroDefine)
    {
        // Hero overload: only the prefab is read from the definition; a missing prefab zeroes
        // mainAi's HP and returns null.
        GameObject prefab = heroDefine.prefab;
        if (prefab)
        {
            GameObject obj = GameObject.Instantiate(prefab) as GameObject;
            UnityAI ai = obj.GetComponent<UnityAI>();
            // If mainAi is null, the clone is returned where it was instantiated, without taking
            // over any acetes, face or position.
            if (ai != null && mainAi != null)
            {
                ai.unityAiAcetes = mainAi.unityAiAcetes;
                ai.unityAiAcetes.unityAI = ai;
                ai.face = mainAi.face;
                ai.transform.SetParent(mainAi.transform.parent);
                ai.transform.position = mainAi.transform.position;
            }
            return ai;
        }
        else
        {
            mainAi.HP = 0;
            return null;
        }
    }

    /// <summary>
    /// 加载关卡角色
    /// </summary>
    private UnityAI loadLevelRole(UnityAI mainAi, GameDataSave.RoleInfo roleInfo)
    {
        // Caps the requested level at the last data entry; for example, 3 entries with
        // currentLevel 5 give 2. Empty data or a negative currentLevel gives a value below 0,
        // which fails with HP 0.
        int dataMaxLevel = Math.Min(roleInfo.levelData.Length - 1, roleInfo.currentLevel);
        if (dataMaxLevel < 0 || roleInfo.levelData.Length<= dataMaxLevel)
        {
            mainAi.HP = 0;
            return null;
        }
        int levelTemp;
        if (roleInfo.randomPrefab)
        {
            // The integer Range has an exclusive maximum, so adding 1 picks uniformly from 0
            // through dataMaxLevel.
            levelTemp = UnityEngine.Random.Range(0,  dataMaxLevel+1);
        }
        else
        {
            levelTemp = dataMaxLevel;
        }
        // A locked role always uses the first level entry, whatever random or level choice was
        // made above.
        if(!roleInfo.unlock)
        {
            levelTemp = 0;
        }

        string prefabName = null;

        // A non-empty alternate prefab replaces the normal one with probability abRate; for
        // example, abRate 0.25 means a roll below 0.25 picks abPrefab.
        if (roleInfo.levelData[levelTemp].abPrefab != null && !roleInfo.levelData[levelTemp].abPrefab.Equals(string.Empty) )
        {
            if (UnityEngine.Random.Range(0f, 1f) < roleInfo.levelData[levelTemp].abRate)
            {
                prefabName = roleInfo.levelData[levelTemp].abPrefab;
            }
        }

        if (prefabName == null)
        {
            prefabName = roleInfo.levelData[levelTemp].levelPrefab;
        }


        // The prefab is loaded by path from Resources; an empty name or a failed load falls
        // through to zeroing mainAi's HP and returning null.
        if (prefabName != null && !prefabName.Equals(string.Empty))
        {
            UnityEngine.GameObject prefab = Resources.Load((string)prefabName, typeof(GameObject)) as UnityEngine.GameObject;
            if (prefab)
            {
                GameObject obj = GameObject.Instantiate(prefab) as GameObject;
                UnityAI ai = obj.GetComponent<UnityAI>();
                if (ai != null)
                {
                    ai.unityAiAcetes = mainAi.unityAiAcetes;
                    ai.unityAiAcetes.unityAI = ai;
                    ai.face = mainAi.face;
                    ai.transform.SetParent(mainAi.transform.parent);
                    ai.transform.position = mainAi.transform.position;
                }
                return ai;
            }
        }
        mainAi.HP = 0;
        return null;
    }


}
