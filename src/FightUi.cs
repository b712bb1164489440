/*
 * Battle screen component that forwards Unity's Awake, Start, FixedUpdate and Update calls to the
 * UnityAI hooks. It holds the transforms for health display, and a coroutine keeps the health
 * icons in step with the scene player's userData[4] value.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 战斗界面
/// </summary>
public class FightUi : UnityAI
{
    public Transform _hpUiPos; // 生命提示的位置

    public Transform[] _hpPos;// 生命图标位置

    public GameObject _hpRes;// 生命背包图标


    public Transform _bossHpPos;// boss游戏体位置


    /// <summary>
    /// Static, so one flag is shared by every FightUi.
    /// </summary>
    private static bool s_disable; // 隐藏

    public static bool disable
    {
        get { return s_disable; }
        set { s_disable = value; }
    }

    public Transform hpUiPos
    {
        set { _hpUiPos = value; }
        get { return _hpUiPos; }
    }


    public Transform bossHpPos
    {
        set { _bossHpPos = value; }
        get { return _bossHpPos; }
    }

    void Awake()
    {
        AiAwake();
    }

    // Use this for initialization
    void Start()
    {
        AiStart();
    }

    /// <summary>
    /// 生命同步
    /// </summary>
    /// <returns></returns>
    IEnumerator SycnHpBag()
    {
        // Starts at 0, so icons keep their current state until the value first differs from 0.
        var lastBag = 0;
        while (true)
        {
            if (sceneNodeManage.scenePlayer)// 进入游戏场景
            {
                // Gives null if the scene player is not a PlayerAi, and the check below then skips
                // it.
                var playerAi = sceneNodeManage.scenePlayer as PlayerAi;
                if (playerAi && lastBag != playerAi.userData[4])
                {
                    lastBag = playerAi.userData[4];
                    // Capped at the icon count: 5 icons with a value of 7 shows 5, and a value of
                    // 3 shows the first 3.
                    var hpBag = Mathf.Min(_hpPos.Length, lastBag);
                    for (var i = 0; i < _hpPos.Length; i++)
                        _hpPos[i].gameObject.SetActive(false);
                    for (var i = 0; i < hpBag; i++)
                        _hpPos[i].gameObject.SetActive(true);
                }
            }
            // Yielding a plain value resumes next frame, so the check runs once per frame.
            yield return 2;
        }
    }

    void FixedUpdate()
    {
        AiFixedUpdate();
    }

    void Update()
    {
        AiUpdate();
    }

}
