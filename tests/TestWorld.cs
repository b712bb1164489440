using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

// The engine's stand-in is one world per process: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test helper: a fresh engine world and fresh game statics for every test, the prefabs every
/// scene loads, and builders for event scripts (UnityAI threads) made in code.
/// </summary>
public static class TestWorld
{
    static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
    static readonly List<KeyValuePair<FieldInfo, object>> s_statics = Snapshot();

    /// <summary>The game's statics as they stand before any test ran.</summary>
    static List<KeyValuePair<FieldInfo, object>> Snapshot()
    {
        var list = new List<KeyValuePair<FieldInfo, object>>();
        foreach (Type type in typeof(GameDataSave).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsLiteral || f.IsInitOnly) continue;
                list.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
            }
        }
        return list;
    }


    /// <summary>
    /// A copy that a test may change without reaching the next test: collections are copied, and
    /// so are the game's own objects (e.g. the shared fallback unit that DataList hands out).
    /// </summary>
    static object Copy(object value)
    {
        if (value is IList list && !(value is Array) && value.GetType().IsGenericType)
            return Activator.CreateInstance(value.GetType(), list);
        if (value is IDictionary dict && value.GetType().IsGenericType)
            return Activator.CreateInstance(value.GetType(), dict);
        if (value != null && value.GetType().Assembly == typeof(GameDataSave).Assembly && !value.GetType().IsValueType && !(value is Delegate))
            return s_memberwiseClone.Invoke(value, null);
        return value;
    }

    /// <summary>
    /// New empty world: engine reset, game statics back to their first values, PlayerPrefs in a new
    /// empty file, and the prefabs that every scene loads registered in their plainest form.
    /// </summary>
    public static void Reset()
    {
        EngineHost.Reset();
        foreach (var s in s_statics) s.Key.SetValue(null, Copy(s.Value));
        EngineHost.playerPrefsPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid() + ".xml");
        InControl.InputManager.DisalbeInput = false;
        Prefab("font/LocalLanguageFont", p => p.AddComponent<LocalLanguageFont>()._buildFonts = new LocalLanguageFont.BuildFont[0]);
        Prefab("android/AndroidInControl", p => p.AddComponent<InControl.InControlManager>());
        Prefab("data/GlobalAiBaseData", p =>
        {
            GlobalAiBaseData g = p.AddComponent<GlobalAiBaseData>();
            g._baseData = new DataList();
            g._perdureData = new DataList();
        });
        Prefab("data/RootInput", p => p.AddComponent<MapNodeSceneCtrl>());
    }

    /// <summary>Builds a prefab and registers it under a Resources path.</summary>
    public static GameObject Prefab(string path, Action<GameObject> build)
    {
        GameObject prefab = EngineHost.CreatePrefab(path.Substring(path.LastIndexOf('/') + 1));
        build(prefab);
        EngineHost.RegisterResource(path, prefab);
        return prefab;
    }

    /// <summary>A scene node (MapNodeSceneCtrl) that the fight's characters live under.</summary>
    public static GameObject SceneNode(string name = "node")
    {
        GameObject node = new GameObject(name);
        node.AddComponent<MapNodeSceneCtrl>();
        return node;
    }

    /// <summary>A parameter list from plain values: int, float, bool, string, Vector2/3, Object or DataUnit.</summary>
    public static DataList Params(params object[] values)
    {
        DataList list = new DataList();
        for (int i = 0; i != values.Length; ++i)
        {
            list[i] = Unit(values[i]);
        }
        return list;
    }

    public static DataUnit Unit(object v)
    {
        switch (v)
        {
            case DataUnit d: return d;
            case int i: return new DataUnit(i);
            case float f: return new DataUnit(f);
            case bool b: return new DataUnit(b);
            case string s: return new DataUnit(s);
            case Vector3 v3: return new DataUnit(v3);
            case Vector2 v2: return new DataUnit(v2);
            case Enum e: return new DataUnit(Convert.ToInt32(e));
            default: return new DataUnit((UnityEngine.Object)v);
        }
    }

    /// <summary>One event of a group: the event class by name and its parameters.</summary>
    public static UnityAIEventData Event(string className, params object[] parameters)
    {
        return new UnityAIEventData { _aiclassHash = Animator.StringToHash(className), _classTypeName = className, _dataList = Params(parameters) };
    }

    public static AiThreadSrcData.EventGroup Group(int groupId, params UnityAIEventData[] events)
    {
        return new AiThreadSrcData.EventGroup { _groupId = groupId, _events = events };
    }

    /// <summary>A group that the trigger's channel starts.</summary>
    public static AiThreadSrcData.EventGroup OnTrigger(int groupId, ThreadDefine.TriggerSelect select, params UnityAIEventData[] events)
    {
        AiThreadSrcData.EventGroup group = Group(groupId, events);
        group._trigger = true;
        ThreadDefine.TriggerSelectToTriggerData(select, out group._triggerType, out group._channel);
        return group;
    }

    /// <summary>
    /// Gives the object a UnityAI (or the UnityAI subclass T) whose main thread holds the groups,
    /// as the prefab data would, and wakes it. ui = true runs it from Update (menus and panels).
    /// </summary>
    public static T Ai<T>(GameObject go, bool ui, params AiThreadSrcData.EventGroup[] groups) where T : UnityAI
    {
        bool active = go.activeSelf;
        go.SetActive(false);
        T ai = go.AddComponent<T>();
        ai._isUI = ui;
        ai._unityAiLinkData = new UnityAiLinkData
        {
            _userData = new DataList(),
            _mainTh = new AiThreadSrcData { _defaultRun = true, _eventGroups = groups },
            _subTh = new AiThreadSrcData[0],
        };
        go.SetActive(active);
        return ai;
    }

    public static UnityAI Ai(GameObject go, bool ui, params AiThreadSrcData.EventGroup[] groups)
    {
        return Ai<UnityAI>(go, ui, groups);
    }

    /// <summary>The engine's log lines that tell of an exception a script threw.</summary>
    public static List<string> Exceptions()
    {
        return EngineHost.log.FindAll(l => l.Contains("Exception"));
    }
}
