/*
 * Start fills a stage panel from static fields that must be set before it runs: the scene name,
 * the suggested level and the image, then one row per s_starDoc entry. For each row, bit i of
 * C战斗房间设置.GetSceneStar() chooses which events _starList[i] receives and which text _星[i] shows.
 * Each of the three public bool methods tests one pass condition read from a
 * BalanceTrack.ObjetData.
 */
using UnityEngine;
using UnityEngine.UI;

public class _关卡条件显示 : MonoBehaviour {
    public UnityAI[] _starList;
    public Text[] _星;

    public Text _场景名;
    public Text _建议等级;
    public Image _场景图;
    public static string[] s_starDoc;
    public static bool[] s_仅一次;
    public static string[] s_仅一次完成后;

    public static string s_场景名;
    public static Sprite s_场景图;
    public static string s_建议等级;

    private void Start()
    {
        ShowStarInfo();
    }

    void ShowStarInfo()
    {
        // Without s_starDoc, nothing is written, the scene name included.
        if (s_starDoc == null) return;

        var star = C战斗房间设置.GetSceneStar();
        int i = 0;
        _场景名.text = s_场景名;
        _建议等级.text = s_建议等级;
        if (s_场景图 != null)
        {
            _场景图.sprite = s_场景图;
        }
        // _starList, _星, s_仅一次 and s_仅一次完成后 need at least s_starDoc.Length entries, and i carries
        // into the next loop.
        for (; i != s_starDoc.Length; i++)
        {
            _starList[i].Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__打开);
            // A mask of 5 (binary 101) meets rows 0 and 2 and leaves row 1 short.
            if (((star) & (1 << i)) != 0)
            {
                _starList[i].Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__满足);
                if (s_仅一次[i])
                {
                    _starList[i].Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__仅是一次_非第一次完成);
                    _星[i].text = s_仅一次完成后[i];
                }
                else
                {
                    _星[i].text = s_starDoc[i];
                }
            }
            else
            {
                _星[i].text = s_starDoc[i];
                _starList[i].Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__不足);
            }

        }

        // Closes rows from s_starDoc.Length up to 2, so _starList needs three entries here; two
        // docs close row 2 only.
        for (; i < 3; i++)
        {
            _starList[i].Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__关闭);
        }

    }
    public bool _限时通关(BalanceTrack.ObjetData objectData)
    {
        var time = Time.fixedTime - BalanceTrack.single._startTime;
        var set = objectData.GetFloat();

        if (time <= set) return true;
        return false;
    }

    public bool _血量高于百分通关(BalanceTrack.ObjetData objectData)
    {
        var player = GetComponent<UnityAI>().sceneNodeManage.scenePlayer;
        if (player == null) return false;
        // Dividing by 100f keeps the value fractional: 50 gives 0.5, where integer division would
        // give 0.
        if (player.HpScale >= objectData.GetInt() / 100f)
        {
            return true;
        }
        return false;
    }

    public bool _使用某个角色通关(BalanceTrack.ObjetData objectData)
    {
        var hero = UnityEngine.Animator.StringToHash(objectData.GetString());
        if (GameDataSave.currPlayerData._heroSid == hero)
        {
            return true;
        }
        return false;
    }
}
