/*
 * Keeps InputControlLink registrations in one array per priority level and routes input codes
 * through them from the highest level down. Levels are stored in ascending numeric order, so an
 * array index is the level value minus the highest level's value. Within a level, the most
 * recently pushed link is asked first. The walk ends when a link consumes the event or when
 * InputAi.disable becomes true. The service is a lazy singleton, and Reset empties every level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 输入处理服务，优先级控制
/// </summary>
public class InputControlService
{
    /// <summary>
    /// 优先级
    /// </summary>
    public enum Level
    {
        /// <summary>
        /// Lower numbers mean higher priority: VeryHigh sits at array index 0 and Low at index 3.
        /// </summary>
        VeryHigh = -1,
        High = 0,
        Middle = 1,
        Low = 2
    }

    public class InputLevel
    {
        public InputControlLink[] _inputControlLink;
    }

    private static InputControlService s_instance;
    private Level _currentLeve;
    /// <summary>
    /// Value of the highest level, set by Init. It is static, but it holds the right value only
    /// after Instance has run Init.
    /// </summary>
    private static Level s_maxHighLeve;
    private InputLevel[] _inputLevels;

    /// <summary>
    /// 输入键值定义
    /// </summary>
    public enum InputCode
    {
        None = 1 << 0,
        Up = 1 << 1,
        Right = 1 << 2,
        Down = 1 << 3,
        Left = 1 << 4,
        Back = 1 << 5,
        Start = 1 << 6,
        A = 1 << 7,
        B = 1 << 8,
        X = 1 << 9,
        Y = 1 << 10,
        Back_Up = 1 << 11,
        Start_Up = 1 << 12,
        A_Up = 1 << 13,
        B_Up = 1 << 14,
        X_Up = 1 << 15,
        Y_Up = 1 << 16,
        PulseUp = 1 << 17,
        PulseDown = 1 << 18,
        PulseLeft = 1 << 19,
        PulseRight = 1 << 20,
        L = 1 << 21,
        R = 1 << 22,
        L_Up = 1 << 23,
        R_Up = 1 << 24,
        NoLeftAndRight = 1 << 25,
    }

    public static Level[] GetTypeSequenceValues()
    {
        Level[] a = (Level[])Enum.GetValues(typeof(Level));
        List<Level> list = new List<Level>();
        for (int i = 0; i != a.Length; i++)
        {
            list.Add(a[i]);
        }
        // Sorts by numeric value, giving VeryHigh, High, Middle, Low.
        list.Sort();
        return list.ToArray();
    }

    void Init()
    {
        // Starts at Low so that every layer is consulted. Each layer starts with an empty array,
        // so the loops never meet null.
        _currentLeve = Level.Low;
        Level[] levels = GetTypeSequenceValues();
        _inputLevels = new InputLevel[levels.Length];
        s_maxHighLeve = levels[0];
        for (int i = 0; i != levels.Length; i++)
        {
            _inputLevels[i] = new InputLevel();
            _inputLevels[i]._inputControlLink = new InputControlLink[0];
        }
    }

    public static InputControlService Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new InputControlService();
                s_instance.Init();
            }
            return s_instance;
        }
    }

    public static void PushLink(Level level, InputCode inputCode, InputControlLink inputControlLink)
    {
        // Calling RemoveLink first also creates the instance, so s_maxHighLeve is set before the
        // index is computed. It also keeps a link that is pushed again, possibly to another level,
        // from being listed twice.
        RemoveLink(inputControlLink); 
        // Example: Middle (1) minus VeryHigh (−1) gives index 2.
        int index = (int)level - (int)s_maxHighLeve;
        int len = Instance._inputLevels[index]._inputControlLink.Length; ;
        InputControlLink[] p = new InputControlLink[len + 1];
        int current = 0;

        inputControlLink._inputCode = inputCode;
        // The new link goes first in a fresh array, so it is asked before older links of the same
        // level, which keep their order after it.
        p[current++] = inputControlLink;
        for (int i = 0; i != Instance._inputLevels[index]._inputControlLink.Length; i++)
            p[current++] = Instance._inputLevels[index]._inputControlLink[i];

        Instance._inputLevels[index]._inputControlLink = p;
    }

    public static void RemoveLink(InputControlLink inputControlLink)
    {
        for (int i = 0; i != Instance._inputLevels.Length; i++)
        {
            for (int j = 0; j != Instance._inputLevels[i]._inputControlLink.Length; j++)
            {
                // Links are matched by instance ID. Only the first match is removed, and a link
                // that is not registered leaves everything unchanged.
                if (Instance._inputLevels[i]._inputControlLink[j].GetInstanceID() == inputControlLink.GetInstanceID())
                {
                    InputControlLink[] p = new InputControlLink[Instance._inputLevels[i]._inputControlLink.Length - 1];
                    int current = 0;
                    for (int m = 0; m != Instance._inputLevels[i]._inputControlLink.Length; m++)
                    {
                        if (m != j)
                            p[current++] = Instance._inputLevels[i]._inputControlLink[m];
                    }
                    Instance._inputLevels[i]._inputControlLink = p;
                    return;
                }
                
            }
        }
    }

    /// <summary>
    /// Example: with the current level set to High (0), layers 0 and 1 are consulted, so Middle and
    /// Low links never see the event.
    /// </summary>
    void updateInput(InputCode inputCode)
    {
        // 从高优先级到当前优化级开始查询
        for (int layer = 0; layer <= (int)_currentLeve - (int)s_maxHighLeve; layer++)
        {
            for (int i = 0; i != _inputLevels[layer]._inputControlLink.Length; i++)
            {
                // Entries that compare equal to null are skipped, which for Unity objects includes
                // destroyed ones.
                if ((_inputLevels[layer]._inputControlLink[i] != null) &&
                    (_inputLevels[layer]._inputControlLink[i]._inputCode & inputCode) != 0)
                {
                    if (_inputLevels[layer]._inputControlLink[i].ScaneInput(inputCode)) // 按键已处理，并不再传送到下级链接点
                        return;
                }
                // Checked after every entry, matching or not, so setting InputAi.disable inside a
                // trigger stops the walk at once.
                if (InputAi.disable)
                    return;
            }
        }
    }

    public static void UpdateInput(InputCode inputCode)
    {
        Instance.updateInput(inputCode);
    }

    /// <summary>
    /// 设置当前能接受的最低层
    /// </summary>
    /// <param name="level"></param>
    public static void SetCurrentLeve(Level level)
    {
        Instance._currentLeve = level;
    }

    public static void TestInstance()
    {
        Debug.Log(Instance);
    }

    /// <summary>
    /// Rebuilds empty layers and sets the current level back to Low, dropping every registration.
    /// </summary>
    public static void Reset()
    {
        Instance.Init();
    }
}
