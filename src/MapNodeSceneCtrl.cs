/*
 * Controls one scene node: its render texture and camera, a lazily built SceneManage, an effect
 * child and a fight UI, plus running time and task state. Nodes gather under a shared root named
 * "__RootInput__", which the static Find helpers locate by name or instantiate from the Resources
 * prefab data/RootInput. Each node not flagged as root hands itself to the root's SceneManage in
 * Start. Suspending a node attaches a SceneNodeStopAnimator to every object under it, reapplied
 * each LateUpdate while stopped, and resuming calls Resume on them. RenderToSprite captures the
 * camera into an opaque sprite, optionally framed.
 */
using UnityEngine;
using System.Collections;

public class MapNodeSceneCtrl : MonoBehaviour
{
    /// <summary>
    /// 场景节点渲染的大小， 主要用于摄像头渲染纹理的大小
    /// </summary>
    private const int _width = 800;
    /// <summary>
    /// With _width this gives 800x450 pixels; Awake sizes _sceneNodeTexture from both, and the
    /// sprite and frame code work on that size.
    /// </summary>
    private const int _hight = 450;

    private bool _nodeStop = false;

    /// <summary>
    /// 场景节点挂起，场景内所有的对象都将暂停逻辑，而效果都将显示，连视觉残留都会暂停
    /// 下面的几个变量都是暂停时间计算需要的东西
    /// </summary>
    private float _timeStart = 0.0f;
    /// <summary>
    /// Running time, advanced by FixedUpdate only while neither nodeStop nor pause is set.
    /// </summary>
    private float _time = 0.0f;
    private float _stopTime = 0.0f;
    private float _stopTimeStart = 0.0f;

    /// <summary>
    /// 场景节点AI
    /// </summary>
    private UnityAI _sceneNodePlayer;

    /// <summary>
    /// 场景节点主角
    /// </summary>
    private UnityAiAcetes _unityAiAcetes;

    /// <summary>
    /// 场景节点相机
    /// </summary>
    private UnityAI _cameraAi;

    /// <summary>
    /// 这是该场景节点渲染的时候需要给摄像头的纹理，in
    /// </summary>
    [HideInInspector]
    public RenderTexture _sceneNodeTexture;

    /// <summary>
    /// 这是该场景节点渲染的时候的摄像头，in
    /// </summary>
    public Camera _nodeCamera;

    /// <summary>
    /// 已经存在
    /// </summary>
    public GameObject[] _引资源;

    public enum TaskState { Combat, Victory, Defeat, Init }


    private TaskState _state = TaskState.Init;

    /// <summary>
    /// Set only by the static Find helpers on a root they instantiate, right after Instantiate
    /// returns; Unity runs Awake inside Instantiate but Start later, so the flag is in place before
    /// Start reads it.
    /// </summary>
    private bool _isRootInput = false;

    /// <summary>
    /// Freezes _time like nodeStop but attaches no SceneNodeStopAnimator.
    /// </summary>
    private bool _pause = false;

    /// <summary>
    /// 当节点isRootInput为false的时候需要顺便生发场景管理
    /// </summary>
    private void Awake()
    {
        // Anchors the time delta at creation so the first FixedUpdate adds only time since Awake.
        _timeStart = Time.fixedTime;
        // Created here so the texture exists before anyone reads sceneNodeTexture; 16 is the
        // depth-buffer bit count.
        _sceneNodeTexture = new RenderTexture(_width, _hight, 16);
        if (_nodeCamera != null)
        {
            _nodeCamera.depth = 10.0f;
            // Clears the UI layer bit from the culling mask; if UI is layer 5 the mask is ANDed
            // with ~32, so UI never appears in this node's view or captures.
            _nodeCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("UI"));
        }
    }
    private void Start()
    {
        if (_isRootInput == false)
        {
            // FindRootInputSceneManage creates the root first if none exists. A root placed in the
            // scene by hand keeps the flag false, so it passes itself here too.
            var scm = FindRootInputSceneManage(); scm.replace(this);
        }
    }

    public TaskState GetTaskState() { return _state; }
    private bool _finishFight = false;
    public bool finishFight { get{ return _finishFight; } set{_finishFight = value;} }
    public void SetTaskState(TaskState t) { _state = t; }

    public RenderTexture sceneNodeTexture{get{return _sceneNodeTexture;}}

    private Transform _effectNode;
    public Transform effectNode
    {
        get
        {
            if (_effectNode == null)
            {
                // Resolved once: an existing child named effect, otherwise a new empty object
                // parented under this node; later calls reuse the cached transform.
                _effectNode = transform.FindChild("effect");
                if (_effectNode == null)
                {
                    GameObject go = new GameObject("effect");
                    _effectNode = go.transform;
                    _effectNode.SetParent(this.transform);
                }
            }
            return _effectNode;
        }
    }

    public int _hanleID;
    public int _sceneId;
    public string _sceneName;

    //计算场景节点的持续时间
    private void FixedUpdate()
    {
        if (_nodeStop || _pause)
        {
            // Moving the anchor to now makes the next delta zero. Example: anchor 2.00, fixedTime
            // 2.02: running adds 0.02, stopped or paused adds 0.
            _timeStart = Time.fixedTime;
        }
        _time += Time.fixedTime - _timeStart;
        _timeStart = Time.fixedTime;

        // Only the root node advances the shared settlement time, once per fixed step, paused or not.
        if (_isRootInput || gameObject.name == "__RootInput__")
        {
            // Root here means flagged or named __RootInput__, which also covers a root placed by
            // hand with the flag false.
            GameRuntime.Instance.sceneSettlement.time += Time.fixedDeltaTime;
        }
    }

    private void LateUpdate()
    {
        // Reapplied every frame so objects added under the node after the stop also get a
        // SceneNodeStopAnimator; ChildSetup skips objects that already have one.
        if (nodeStop)
        {
            StopSceneNode(true);
        }
    }

    /// <summary>
    /// 判断场景节点是否被挂起
    /// </summary>
    public bool nodeStop { get { return _nodeStop; } set { _nodeStop = value; } }

    /// <summary>
    /// Returns the global Time.fixedTime, not the pause-aware _time.
    /// </summary>
    public float sceneNodeTime { get { return Time.fixedTime; } }

    /// <summary>
    /// 非挂起的暂停
    /// </summary>
    public bool pause { get { return _pause; } set { _pause = value; } }

    //场景节点暂停
    //暂停退带所有的子对象
    public void StopSceneNode(bool stop)
    {
        nodeStop = stop;
        if (stop == false)
        {
            // Resume is called on each SceneNodeStopAnimator in the subtree, but the components
            // stay attached and a later stop reuses them.
            ChildUnSetup(transform);
        }
        else
        {
            ChildSetup(transform);
        }
    }

    private void ChildSetup(Transform trans)
    {
        // Visits this object and every descendant depth first, adding at most one
        // SceneNodeStopAnimator per object.
        if (trans.gameObject.GetComponent<SceneNodeStopAnimator>() == null)
        {
            trans.gameObject.AddComponent<SceneNodeStopAnimator>();
        }
        for (var t = 0; t != trans.childCount; ++t)
        {
            var ter = trans.GetChild(t);
            ChildSetup(ter);
        }
    }
    private void ChildUnSetup(Transform trans)
    {
        var ter = trans.gameObject.GetComponent<SceneNodeStopAnimator>();
        if (ter != null)
        {
            ter.Resume();
        }
        for (var t = 0; t != trans.childCount; ++t)
        {
            var SetupTrans = trans.GetChild(t);
            ChildUnSetup(SetupTrans);
        }
    }

    //打开或者关闭场景节点的摄像机
    private IEnumerator nodeCameraPass(bool enabled)
    {
        // In a Unity coroutine each non-null yield waits one frame, so the camera toggles at the
        // end of the frame three frames after the coroutine starts.
        yield return 1;
        yield return 1;
        yield return 1;
        yield return new WaitForEndOfFrame();
        if (_nodeCamera != null)
        {
            _nodeCamera.enabled = enabled;
        }
    }

    /// <summary>
    /// 场景管理
    /// </summary>
    private SceneManage _sceneManage;
    /// <summary>
    /// Created on first access through SceneManage.Create(this) and cached for later calls.
    /// </summary>
    public SceneManage sceneManage { get { if (_sceneManage == null) { _sceneManage = SceneManage.Create(this); } return _sceneManage; } }

    //找最近的父亲场景管理
    public static SceneManage FindParentSceneManage(Transform self)
    {
        // Returns null only when FindParentSceneNode yields null, such as a __RootInput__ object
        // without this component.
        var mapNodeSceneCtrl = FindParentSceneNode(self);
        if (mapNodeSceneCtrl != null)
        {
            return mapNodeSceneCtrl.sceneManage;
        }
        return null;
    }

    //找最开始的场景节点
    public static MapNodeSceneCtrl FindRootInputSceneNode()
    {
        // Looks up the root by object name; if absent, instantiates data/RootInput, renames it so
        // later Find calls hit it, and flags it. The prefab must carry a MapNodeSceneCtrl, or msc
        // is null and the flag write throws.
        var findGameObj = GameObject.Find("__RootInput__");
        MapNodeSceneCtrl msc;
        if (findGameObj != null)
        {
            msc = findGameObj.GetComponent<MapNodeSceneCtrl>();
        }
        else
        {
            GameObject ro = Instantiate(Resources.Load("data/RootInput")) as GameObject;
            ro.name = "__RootInput__";
            msc = ro.GetComponent<MapNodeSceneCtrl>();
            msc._isRootInput = true;
        }
        return msc;
    }

    //找最开始的场景节点的场景管理
    public static SceneManage FindRootInputSceneManage()
    {
        // Same lookup and creation as FindRootInputSceneNode, returning the root's SceneManage.
        var findGameObj = GameObject.Find("__RootInput__");
        MapNodeSceneCtrl msc;
        if (findGameObj != null)
        {
            msc = findGameObj.GetComponent<MapNodeSceneCtrl>();
        }
        else
        {
            GameObject ro = Instantiate(Resources.Load("data/RootInput")) as GameObject;
            ro.name = "__RootInput__";
            msc = ro.GetComponent<MapNodeSceneCtrl>();
            msc._isRootInput = true;
        }
        return msc.sceneManage;
    }

    //找最近的父亲场景节点控制器
    public static MapNodeSceneCtrl FindParentSceneNode(Transform self)
    {
        // Starts from self's parent, so a node passing its own transform gets the enclosing node,
        // never itself.
        var t = self;
        while (t.transform.parent)
        {
            t = t.transform.parent;
            var ter = t.GetComponent<MapNodeSceneCtrl>();
            if (ter != null)
            {
                return ter;
            }
        }
        // No ancestor has the component, so fall back to the root.
        var findGameObj = GameObject.Find("__RootInput__");
        if (findGameObj != null)
        {
            return findGameObj.GetComponent<MapNodeSceneCtrl>();
        }
        {
            // Reached only when no root exists; the return above makes this block act as the else.
            GameObject ro = Instantiate(Resources.Load("data/RootInput")) as GameObject;
            ro.name = "__RootInput__";
            var msc = ro.GetComponent<MapNodeSceneCtrl>();
            msc._isRootInput = true;
            return msc;
        }
    }

    /// <summary>
    /// 主角ai，
    /// 主角ai的位置也是场景节点的位置，所有场景节点的ai都建议配置一个主角,二次建议在挂接预制体
    /// </summary>
    public UnityAI scenePlayer { get {  if( _unityAiAcetes != null ) return _unityAiAcetes.unityAI; else return null; } set { _unityAiAcetes = value.unityAiAcetes; } }

    /// <summary>
    /// 场景节点摄像机，由环境提供的AI
    /// </summary>
    public UnityAI sceneCamera { get { return _cameraAi; } set { _cameraAi = value; } }

    private FightUi _fightUi;
    public FightUi fightUiAi { get { 
        if(_fightUi == null)
        {
            // First access loads ui/FightUI from Resources and parents the instance under this
            // node.
            var _fightUiRes = Instantiate(Resources.Load("ui/FightUI")) as GameObject;
            _fightUi = _fightUiRes.GetComponent<FightUi>();
            _fightUi.transform.SetParent(this.transform);
        }
        return _fightUi; } }

    /// <summary>
    /// 渲染场景到图片
    /// 主要用于成功失败的界面显示上需要场景图片
    /// performance 渲染前设置摄像头的方位
    /// 截图会成为场景摄像头视窗的UI
    /// </summary>
    public Sprite RenderToSprite(Color frameLine, int pixelSize)
    {
        // Renders one frame into the node texture on demand, then detaches the target and disables
        // the camera, so the camera stays off after a capture until something enables it.
        _nodeCamera.targetTexture = sceneNodeTexture;
        _nodeCamera.Render();
        // The frame drawn here uses a fixed colour (19/255, 1, 0, 1) and a width of 10 pixels.
        Sprite s = RenderTextureToSprite(sceneNodeTexture, new Color(19.0f / 255.0f, 255 / 255.0f, 0.0f, 1.0f), 10);
        _nodeCamera.targetTexture = null;
        _nodeCamera.enabled = false;
        return s;
    }

    public Sprite RenderToSprite()
    {
        _nodeCamera.targetTexture = sceneNodeTexture;
        _nodeCamera.Render();
        Sprite s = RenderTextureToSprite(sceneNodeTexture);
        _nodeCamera.targetTexture = null;
        _nodeCamera.enabled = false;
        return s;
    }

    private Sprite RenderTextureToSprite(RenderTexture renderTexture)
    {
        // ReadPixels copies from RenderTexture.active, so the texture is made active first and
        // cleared afterwards.
        Rect rect = new Rect(0, 0, renderTexture.width, renderTexture.height);
        Texture2D tex = new Texture2D(renderTexture.width, renderTexture.height);
        RenderTexture.active = renderTexture;
        tex.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        for (int i = 0; i != renderTexture.width; ++i)
        {
            for (int j = 0; j != renderTexture.height; ++j)
            {
                Color color = tex.GetPixel(i, j);
                // Forces every pixel opaque so areas the camera left transparent do not show
                // through; at 800x450 this visits 360,000 pixels.
                if (color.a != 1.0f) { color.a = 1.0f; tex.SetPixel(i, j, color); }
            }
        }
        // Uploads the edited pixels; without Apply the sprite would not show these changes.
        tex.Apply();
        RenderTexture.active = null;
        return Sprite.Create(tex, rect, new Vector2(0.5f, 0.5f));
    }

    private Sprite RenderTextureToSprite(RenderTexture renderTexture, Color frameLine, int pixelSize)
    {
        Rect rect = new Rect(0, 0, renderTexture.width, renderTexture.height);
        Texture2D tex = new Texture2D(renderTexture.width, renderTexture.height);
        RenderTexture.active = renderTexture;
        tex.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        for (int i = 0; i != renderTexture.width; ++i)
        {
            for (int j = 0; j != renderTexture.height; ++j)
            {
                Color color = tex.GetPixel(i, j);
                if (color.a != 1.0f) { color.a = 1.0f; tex.SetPixel(i, j, color); }
            }
        }
        tex.Apply();
        // Runs after the alpha pass so the frame colour is written as given; Drawframe calls Apply
        // itself.
        Drawframe(tex, frameLine, pixelSize);
        RenderTexture.active = null;
        return Sprite.Create(tex, rect, new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Paints bands pixelSize thick along bottom, top, left and right; Texture2D rows start at the
    /// bottom. Example, 800x450 with 10: rows 0-9 and 440-449, columns 0-9 and 790-799. pixelSize 0
    /// paints nothing.
    /// </summary>
    public void Drawframe(Texture2D texture, Color c, int pixelSize)
    {
        for (int i = 0; i != texture.width; ++i)
        {
            for (int j = 0; j != pixelSize; ++j)
            {
                texture.SetPixel(i, j, c);
            }
        }

        for (int i = 0; i != texture.width; ++i)
        {
            for (int j = 0; j != pixelSize; ++j)
            {
                texture.SetPixel(i, (texture.height - pixelSize) + j, c);
            }
        }

        for (int i = 0; i != texture.height; ++i)
        {
            for (int j = 0; j != pixelSize; ++j)
            {
                texture.SetPixel(j, i, c);
            }
        }

        for (int i = 0; i != texture.height; ++i)
        {
            for (int j = 0; j != pixelSize; ++j)
            {
                texture.SetPixel((texture.width - pixelSize) + j, i, c);
            }
        }

        texture.Apply();
    }
}
