/// <summary>
/// 战斗关卡
/// </summary>
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using fogs.proto.config;
using fogs.proto.def;
using System.IO;
using System.Linq;
using Random = UnityEngine.Random;

/// <summary>
/// Drives the explorable level map: it builds the node tree from _levelMenu.root and renders each
/// open node's scene into a framed sprite on its menu item. It moves the selection with the
/// direction keys and flies the FightMap camera in and out of a node's live scene for a fight.
/// Afterwards it either opens the neighbouring nodes after a win or resets the whole map after a
/// defeat.
/// </summary>
public class FightLevel : MonoBehaviourInput
{
    //是否要关闭关卡游玩记录保存
    private const bool closeSavePs = true;

    public GameObject _leveSceneGameObject;

    public int _sceneLeve;//当前Level
    private LevelMenu _levelMenu;
    private FightMap _fightMap;

    /// <summary>
    /// Minimum seconds between two accepted direction inputs; Input stores Time.time plus this
    /// value in _waitInput.
    /// </summary>
    public float _inputLockTime=0.1f;
    /// <summary>
    /// True while a node fight is entered or running. It blocks all menu input in Input and makes
    /// Update poll the current node for completion.
    /// </summary>
    public bool _onFight;

    /// <summary>
    /// Time.time after which the next direction input is accepted, e.g. an input at 5.0 with a 0.1
    /// lock blocks further moves until time passes 5.1.
    /// </summary>
    private float _waitInput;

    public bool _unopened;

    /// <summary>
    /// Counter of running load coroutines: preLoadAllSceneCoroutine and the LoadSceneNodeToView
    /// coroutine each add one on entry and remove one at exit, so zero means all loading is done.
    /// </summary>
    public int _loadAllSceneState;

    /// <summary>
    /// Cache entry pairing a node group with the data returned by
    /// MapLeveManage.GetFightSceneRealtime; that field's type is MapLeveManage's own
    /// LeveNodeRealtime, not the nested class below.
    /// </summary>
    public class LeveNodeUnit
    {
        public int _nodeGroup;
        public MapLeveManage.LeveNodeRealtime leveNodeRealtime;
    }
    /// <summary>
    /// Per-level cache used by GetLeveSceneNodeFile: units hold resolved node groups, valid only
    /// for the level stored in levelScene.
    /// </summary>
    public class LeveNodeRealtime
    {
            public List<LeveNodeUnit> _leveNodeUnit;
            public int levelScene;
    }
    private LeveNodeRealtime _leveNodeRealtimes;
    /// <summary>
    /// Items already handled by setAllSceneItemNodeFile in the current pass, so links that loop
    /// back to a visited node do not recurse forever.
    /// </summary>
    private HashSet<FightLevelItem> _nodeFileVisited = new HashSet<FightLevelItem>();

    //配置子关卡的UI和内容
    private static FightLevelItem s_currentFightLevelItem;

    /// <summary>
    /// Static, so it is shared by every FightLevel; EnterFight sets it, and Update, the exit
    /// coroutines and ReloadCurrendFightRoom read it.
    /// </summary>
    public static FightLevelItem currentFightLevelItem
    {
        get {return s_currentFightLevelItem; }
        set {s_currentFightLevelItem = value; }
    }

    private static FightLevel s_currentFightLevel;

    /// <summary>
    /// The FightLevel that started the current fight, set together with currentFightLevelItem so
    /// the static reload path can call back into the right instance.
    /// </summary>
    public static FightLevel currentFightLevel
    {
        get { return s_currentFightLevel; }
        set { s_currentFightLevel = value; }
    }

    private static Vector3 _lastCameraPos;

    /// <summary>
    /// Map camera position saved by EnterFight; both exit paths move the camera back here.
    /// </summary>
    public static Vector3 lastCameraPos
    {
        get { return FightLevel._lastCameraPos; }
        set { FightLevel._lastCameraPos = value; }
    }

    /// <summary>
    /// Runs before Start, so node files and states are ready before Start resets the items. The
    /// parent walk stops at the first ancestor that has a FightMap, or at the scene root, where
    /// _fightMap stays null.
    /// </summary>
    private void Awake()
    {
        _leveNodeRealtimes = new LeveNodeRealtime();
        _leveNodeRealtimes._leveNodeUnit=new List<LeveNodeUnit>();
       
        Transform root=transform;
	    while(true)
	    {
	        root = root.parent;
	        if (root == null)
	            break;

	        _fightMap=root.GetComponent<FightMap>();
	        if (_fightMap != null)
	            break;
	    }
	    _levelMenu = GetComponent<LevelMenu>();


        // This reads this object's own FightLevel component, so the check effectively tests
        // whether _sceneLeve is an explore scene in the current save data.
        FightLevel fightLevel = GetComponent<FightLevel>();
        
        //表关卡可以生成探索地图
        if (fightLevel != null && GameDataSave.currSceneData.IsExploreScene(fightLevel._sceneLeve)==true)
        {
            // Node files must be filled first, because later loads read nodeFile from each item.
            SetAllSceneItemNodeFile();

            //初始化所有关卡的状态
            InitAllSceneNodeState();
        }

    }
	private void Start ()
    {
        // Puts the whole map hierarchy on the BigLevel layer before the items are reset.
        InitMapSCene(transform);


        List<FightLevelItem> fightLevelItems = new List<FightLevelItem>();
        GetLevelItemList(ref fightLevelItems);
        for (int i = 0; i != fightLevelItems.Count; i++)
        {
            fightLevelItems[i].Rest();
        }

    }

    /// <summary>
    /// Recursively moves the transform and all its descendants to the BigLevel layer. Any Light
    /// found lights only that layer; for example, if BigLevel were layer 9 the mask would be
    /// 1&lt;&lt;9 = 512.
    /// </summary>
    void InitMapSCene(Transform trans)
    {
        trans.gameObject.layer = LayerMask.NameToLayer("BigLevel");
        Light light = trans.gameObject.GetComponent<Light>();
        if (light)
        {
            light.cullingMask=1<<(LayerMask.NameToLayer("BigLevel"));
        }

        for (int i = 0; i != trans.childCount; i++)
        {
            Transform childTran = trans.GetChild(i);
            InitMapSCene(childTran);
        }
    }

    /// <summary>
    /// Sets every node to Unknown and fires its initialise event, then opens only the first list
    /// entry. GetLevelItemList always adds the menu root first, so the list is never empty and
    /// index 0 is the root node.
    /// </summary>
    public void InitAllSceneNodeState()
    {
        List<FightLevelItem> fightLevelItems=new List<FightLevelItem>();
        GetLevelItemList(ref fightLevelItems);

        for (int i = 0; i != fightLevelItems.Count; i++)
        {
            fightLevelItems[i]._taskState = GameEnum.NodeTaskState.Unknown;

            UnityAI unityAI = fightLevelItems[i].GetComponent<UnityAI>();
            if (unityAI)
            {
                unityAI.Trigger(GameEnum.TriggerSource.Event,ThreadDefine.TriggerSelect._地图节点事件__初始化);
            }
        }

        for (int i = 0; i != fightLevelItems.Count; i++)
        {
            GameDataSave.SceneInfo sceneInfo = GameDataSave.currSceneData._sceneState[fightLevelItems[i]._levelScene];
        }

        // Only the root starts as Explore; other nodes become Explore when a won fight opens them
        // in ExitCurrentSceneAndNewSceneNode.
        fightLevelItems[0]._taskState = GameEnum.NodeTaskState.Explore;
    }

    /// <summary>
    /// Starts a fresh depth-first pass from the menu root to fill every reachable item's nodeFile;
    /// clearing the visited set allows the pass to run again.
    /// </summary>
    private void SetAllSceneItemNodeFile()
    {
        FightLevelItem sceneLevelItem = _levelMenu.root.GetComponent<FightLevelItem>();
        _nodeFileVisited.Clear();
        setAllSceneItemNodeFile(sceneLevelItem);
 
    }


    /// <summary>
    /// Recomputes nodeFile and loads the prefab asynchronously. Once its own load finishes, it
    /// starts one child coroutine per link, so loads spread outward level by level without waiting
    /// for each other.
    /// </summary>
    IEnumerator preLoadAllScene(FightLevelItem sceneLevelItem)
    {
        sceneLevelItem.nodeFile=GetLeveSceneNodeFile(sceneLevelItem._levelScene, sceneLevelItem._nodeScene);

        ResourceRequest resourceRequest = Resources.LoadAsync(sceneLevelItem.nodeFile);
        yield return resourceRequest;
        sceneLevelItem._nodePrefab = resourceRequest.asset as GameObject;

        for (int i = 0; i != sceneLevelItem._newOpenSceneLink.Length; i++)
        {
            StartCoroutine(preLoadAllScene(sceneLevelItem._newOpenSceneLink[i]));
        }
    }
    /// <summary>
    /// Depth-first walk; Add returns false for an item already seen, which ends the recursion on
    /// shared or cyclic links. Only an empty nodeFile is filled, so values already set on an item
    /// are kept.
    /// </summary>
    void setAllSceneItemNodeFile(FightLevelItem sceneLevelItem)
    {
        if (!_nodeFileVisited.Add(sceneLevelItem))
            return;
        if (sceneLevelItem.nodeFile.Equals(string.Empty)==true)
        {
            sceneLevelItem.nodeFile=GetLeveSceneNodeFile(sceneLevelItem._levelScene, sceneLevelItem._nodeScene);
        }

        for (int i = 0; i != sceneLevelItem._newOpenSceneLink.Length; i++)
        {
            if (sceneLevelItem._newOpenSceneLink[i] != null)
            {
                setAllSceneItemNodeFile(sceneLevelItem._newOpenSceneLink[i]);
            }
        }
    }

    /// <summary>
    /// Loads missing prefabs one after another, one async request at a time, then renders every
    /// Explore node into its view. The counter stays above zero for the whole run, so
    /// PreLoadAllSceneComplete returns false until the end.
    /// </summary>
    IEnumerator preLoadAllSceneCoroutine()
    {
              
        List<FightLevelItem> levelItemList = new List<FightLevelItem>();
        GetLevelItemList(ref levelItemList);

        _loadAllSceneState++;
        for (int i = 0; i != levelItemList.Count; i++)
        {
            FightLevelItem sceneLevelItem = levelItemList[i];

            if (sceneLevelItem._nodePrefab == null)
            {
                ResourceRequest resourceRequest = Resources.LoadAsync(sceneLevelItem.nodeFile);
                yield return resourceRequest;
                sceneLevelItem._nodePrefab = resourceRequest.asset as GameObject;
            }
        }

        // Waiting here keeps _loadAllSceneState at least 1 until the view coroutine has also
        // decremented its own increment.
        yield return StartCoroutine(LoadSceneNodeToView(levelItemList));

        _loadAllSceneState--;
    }
    /// <summary>
    /// Resets the counter before starting. The coroutine's increment runs before its first yield,
    /// so the counter is already 1 when this method returns and a poll right away reads "not
    /// complete".
    /// </summary>
    public void PreLoadAllScene()
    {
        _loadAllSceneState=0;
        StartCoroutine(preLoadAllSceneCoroutine());
    }
    /// <summary>
    /// True only when no load coroutine is running: 0 after both load stages have finished, 1 while
    /// prefabs load, 2 while views render.
    /// </summary>
    public bool PreLoadAllSceneComplete()
    {
        if (_loadAllSceneState == 0)
        {
            return true;
        }
        return false;
    }

    public void LoadFirstNode()
    {
        GotoSelectLastNodeIndex(_levelMenu.root.GetComponent<FightLevelItem>());
    }
    /// <summary>
    /// Fills the list with every node reachable from the menu root, root first.
    /// </summary>
    void GetLevelItemList(ref List<FightLevelItem> levelItemList)
    {
        getLevelItemList(ref levelItemList, _levelMenu.root.GetComponent<FightLevelItem>());
    }
    /// <summary>
    /// Pre-order depth-first collection. Each linked item is visited only if FindIndex does not
    /// already find it in the list, so shared or cyclic links add a node once. Each check scans the
    /// whole list.
    /// </summary>
    void getLevelItemList(ref List<FightLevelItem> levelItemList, FightLevelItem fightLevelItem)
    {
        levelItemList.Add(fightLevelItem.GetComponent<FightLevelItem>());

        for (int i = 0; i != fightLevelItem._newOpenSceneLink.Length; i++)
        {
            if (fightLevelItem._newOpenSceneLink[i] != null)
            {
                int index = levelItemList.FindIndex(delegate(FightLevelItem f)
                {
                    bool ret = fightLevelItem._newOpenSceneLink[i].Equals(f);
                    return ret;
                });
                if (index < 0)
                    getLevelItemList(ref levelItemList, fightLevelItem._newOpenSceneLink[i]);
            }
        }
    }
    /// <summary>
    /// Resolves the scene file for a level and node group through a small cache. For example, calls
    /// (1,2), (1,3), (1,2) fetch twice and hit the cache once, while a following (2,2) throws away
    /// the level-1 entries and fetches again.
    /// </summary>
    string GetLeveSceneNodeFile(int level, int nodeGroup)
    {
        // A different level invalidates every cached unit, because entries carry only the node
        // group, not the level.
        if (_leveNodeRealtimes.levelScene != level)
        {
            _leveNodeRealtimes._leveNodeUnit= new List<LeveNodeUnit>();
        }

        for (int i = 0; i != _leveNodeRealtimes._leveNodeUnit.Count; i++)
        {
            if (_leveNodeRealtimes._leveNodeUnit[i]._nodeGroup == nodeGroup)
            {
                return _leveNodeRealtimes._leveNodeUnit[i].leveNodeRealtime.GetSceneNode()._sceneFile;
            }
        }

        LeveNodeUnit leveNodeUnit=new LeveNodeUnit();
        leveNodeUnit._nodeGroup = nodeGroup;
        leveNodeUnit.leveNodeRealtime = MapLeveManage.GetFightSceneRealtime(level, nodeGroup);

        // Storing the level only after a miss is safe, because a hit can only happen when the
        // level already matched.
        _leveNodeRealtimes.levelScene = level;
        _leveNodeRealtimes._leveNodeUnit.Add(leveNodeUnit);
        return leveNodeUnit.leveNodeRealtime.GetSceneNode()._sceneFile;
    }

    /// <summary>
    /// Renders Explore nodes only, one per frame, so a map with many open nodes spreads the
    /// instantiate and render cost over several frames.
    /// </summary>
    IEnumerator LoadSceneNodeToView(List<FightLevelItem> sceneLevelItems)
    {
        _loadAllSceneState++;

        for (int i = 0; i != sceneLevelItems.Count; i++)
        {
            FightLevelItem sceneLevelItem = sceneLevelItems[i];

            if (sceneLevelItem._taskState != GameEnum.NodeTaskState.Explore)
                continue;
                

            LoadSceneNodeToView(sceneLevelItem);
            yield return null;
        }

        _loadAllSceneState--;
    }


    /// <summary>
    /// Builds a throwaway copy of the node scene only to photograph it: instantiate, render into
    /// the item's view sprite, then destroy. Nothing happens when the prefab has not been loaded.
    /// </summary>
    void LoadSceneNodeToView(FightLevelItem sceneLevelItem)
    {
        GameObject sceneObj = sceneLevelItem._nodePrefab;
        if (sceneObj != null)
        {
            // The static flag is raised only around Instantiate, so role generators woken during
            // instantiation see it set, while later generators run normally.
            UAiSceneRoleGenerator.disableGenerator = true;
            GameObject go = Instantiate(sceneObj) as GameObject;
            UAiSceneRoleGenerator.disableGenerator = false;
            if (go != null)
            {
                MapNodeSceneCtrl mapNodeSceneCtrl = go.GetComponent<MapNodeSceneCtrl>();
                // The prefab must carry a MapNodeSceneCtrl on its root; later lines dereference it
                // without a check.
                sceneLevelItem._nodeSceneCtrl = mapNodeSceneCtrl;

                mapNodeSceneCtrl._nodeCamera.targetTexture = sceneLevelItem._nodeSceneCtrl.sceneNodeTexture;

                // Stops the node scene right away, so the preview copy does not run its scene
                // before it is photographed.
                mapNodeSceneCtrl.StopSceneNode(true);

                //禁用节点场景的音频
                AudioListener audioListener = mapNodeSceneCtrl._nodeCamera.GetComponent<AudioListener>();
                // Unity warns when more than one AudioListener is active; turning off the node
                // camera's listener leaves the map's listener as the only one.
                if (audioListener != null)
                {
                    audioListener.enabled = false;
                }

                UnityAI unityAI = sceneLevelItem.GetComponent<UnityAI>();
                if (unityAI != null)
                {
                    unityAI.Trigger(GameEnum.TriggerSource.UI,ThreadDefine.TriggerSelect._地图节点事件__新开启);
                }

                //转化场景图片到视图
                LevelMenuItem levelMenuItem = sceneLevelItem.GetComponent<LevelMenuItem>();
                CameraToSprite(mapNodeSceneCtrl, levelMenuItem._view);
                // The photo lives on in the sprite, but _nodeSceneCtrl still refers to this
                // destroyed controller until EnterFightMoveCameraComplete or a later render
                // replaces it.
                Destroy(mapNodeSceneCtrl.gameObject);
            }
        }
    }
  

#region 
    /// <summary>
    /// Callback run once the camera reaches its target; it receives the node the move was started
    /// for.
    /// </summary>
    public delegate void MoveCameraToTargetComplete(FightLevelItem current);
    /// <summary>
    /// Linear move from the camera's position at start to target over moveTime seconds. With
    /// moveTime 1 and 0.25 s elapsed, each axis has covered 25% of the distance. Elapsed time is
    /// clamped to moveTime, so the last frame lands exactly on target and the equality check ends
    /// the loop.
    /// </summary>
    IEnumerator moveCameraToTargetPass(Camera camera, Vector3 target, float moveTime,MoveCameraToTargetComplete complete,FightLevelItem current)
    {
        float startTime = Time.time;
        Vector3 pos = camera.transform.position;
        while (true)
        {
            float time = Math.Min(moveTime, Time.time - startTime);
            float x = pos.x + (target.x - pos.x)*(time/moveTime);
            float y = pos.y + (target.y - pos.y)*(time/moveTime);
            float z = pos.z + (target.z - pos.z)*(time/moveTime);
            camera.transform.position = new Vector3(x, y, z);

            if (time == moveTime)
                break;
            yield return 0;
        }
        if(complete != null)
        {
            complete(current);
        }

    }

#endregion

    //转化场景图片到Sprite
    private void CameraToSprite(MapNodeSceneCtrl mapNodeSceneCtrl, SpriteRenderer viewPlane)
    {
        mapNodeSceneCtrl._nodeCamera.targetTexture = mapNodeSceneCtrl.sceneNodeTexture;
        mapNodeSceneCtrl._nodeCamera.Render();

        viewPlane.sprite = RenderTextureToSprite(mapNodeSceneCtrl.sceneNodeTexture, new Color32(19,255,0,255), 10);
        mapNodeSceneCtrl._nodeCamera.targetTexture = null;
        mapNodeSceneCtrl._nodeCamera.enabled = false;
    }


    //添加边框生成Sprite
    Sprite RenderTextureToSprite(RenderTexture renderTexture, Color frameLine, int pixelSize)
    {
        Rect rec = new Rect(0, 0, renderTexture.width, renderTexture.height);
        Texture2D texture2D = new Texture2D(renderTexture.width, renderTexture.height);
        RenderTexture.active = renderTexture;
        // ReadPixels reads from RenderTexture.active, which is why the active texture is set on
        // the line before.
        texture2D.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);

        for (int x = 0; x != renderTexture.width; x++)
        {
            for (int y = 0; y != renderTexture.height; y++)
            {
                Color c = texture2D.GetPixel(x, y);
                // Render textures can keep partial alpha from the scene; any pixel below full
                // opacity gets alpha 1 so the sprite shows no see-through holes.
                if (c.a != 1)
                {
                    c.a = 1;
                    texture2D.SetPixel(x, y, c);
                }
            }
        }
        texture2D.Apply();

        Drawframe(texture2D, frameLine, pixelSize);

        RenderTexture.active = null;  //在摄像机的指定画板结束绘制之后就将画板设置为null
        return Sprite.Create(texture2D, rec, new Vector2(0.5f, 0.5f));
    }

    /// <summary>画图</summary>
    /// <param name="texture">2d纹理对象</param>
    /// <param name="c">边框颜色</param>
    /// <param name="pixelSize">线尺寸</param>
    public void Drawframe(Texture2D texture, Color c, int pixelSize)
    {
        for (int i = 0; i != texture.width; i++)
        {
            for (int sR = 0; sR != pixelSize; sR++)
            {
                texture.SetPixel(i, sR, c);
            }
        }
        for (int i = 0; i != texture.width; i++)
        {
            for (int sR = 0; sR != pixelSize; sR++)
            {
                texture.SetPixel(i, texture.height - pixelSize + sR, c);
            }
        }
        for (int i = 0; i != texture.height; i++)
        {
            for (int sR = 0; sR != pixelSize; sR++)
            {
                texture.SetPixel(sR, i, c);
            }
        }
        for (int i = 0; i != texture.height; i++)
        {
            for (int sR = 0; sR != pixelSize; sR++)
            {
                texture.SetPixel(texture.width - pixelSize + sR, i, c);
            }
        }
        texture.Apply();
    }

    /// <summary>
    /// Handles menu input while no fight is active. Each direction moves the focus to the linked
    /// neighbour unless it is still Unknown, and A enters the focused node if it is Explore. The
    /// input lock is taken before the neighbour checks, so a blocked move still uses up the lock
    /// window.
    /// </summary>
    public override void Input(InputControlService.InputCode inputCode)
    {
        switch (inputCode)
        {
            case InputControlService.InputCode.Up:
                // The same guard, lock and focus steps repeat in the Right, Down and Left cases;
                // only the neighbour field and the select call differ.
                if (_onFight == false)
                {
                    if (_waitInput < Time.time)
                    {
                        _waitInput = Time.time + _inputLockTime;
                        if (_levelMenu.current._selectUp != null)
                        {
                            FightLevelItem fightLevelItem = _levelMenu.current._selectUp.GetComponent<FightLevelItem>();
                            // Unknown nodes cannot take the focus, so unopened parts of the map
                            // cannot be browsed.
                            if (fightLevelItem != null && fightLevelItem._taskState != GameEnum.NodeTaskState.Unknown)
                            {
                                //播放完成地图的explore效果
                                bool _playExploreSound=false;
                                if (fightLevelItem._taskState == GameEnum.NodeTaskState.Complete || 
                                    fightLevelItem._taskState == GameEnum.NodeTaskState.Explore)
                                {
                                    _playExploreSound = true;
                                }


                                // Hides the info of the node being left before SelectUp changes
                                // _levelMenu.current; afterwards current is the new node.
                                _levelMenu.current.ShowViewInfo(false);
                                _levelMenu.SelectUp();

                                UnityAI unityAI = GetComponent<UnityAI>();
                                if (unityAI != null)
                                {
                                    unityAI.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._地图节点事件__焦点切换);
                                }

                                // The info panel is shown again only for Complete or Explore
                                // nodes; a node in any other non-Unknown state gets the focus with
                                // its info hidden.
                                if (_playExploreSound == true)
                                    _levelMenu.current.ShowViewInfo(true);
                            }
                        }

                    }
                }

                break;

            case InputControlService.InputCode.Right:

                if (_onFight == false)
                {
                    if (_waitInput < Time.time)
                    {
                        _waitInput = Time.time + _inputLockTime;
                        if (_levelMenu.current._selectRight != null)
                        {

                            FightLevelItem fightLevelItem = _levelMenu.current._selectRight.GetComponent<FightLevelItem>();
                            if (fightLevelItem != null && fightLevelItem._taskState != GameEnum.NodeTaskState.Unknown)
                            {
                                bool _playExploreSound = false;
                                if (fightLevelItem._taskState == GameEnum.NodeTaskState.Complete ||
                                    fightLevelItem._taskState == GameEnum.NodeTaskState.Explore)
                                {
                                    _playExploreSound = true;
                                }

                                _levelMenu.current.ShowViewInfo(false);

                                _levelMenu.SelectRight();

                                UnityAI unityAI = GetComponent<UnityAI>();
                                if (unityAI != null)
                                {
                                    unityAI.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._地图节点事件__焦点切换);
                                }

                                if (_playExploreSound == true)
                                    _levelMenu.current.ShowViewInfo(true);
                            }
                        }

                    }

                }
                break;
            case InputControlService.InputCode.Down:
                if (_onFight == false)
                {
                    if (_waitInput < Time.time)
                    {
                        _waitInput = Time.time + _inputLockTime;
                        if (_levelMenu.current._selectDown != null)
                        {
                            FightLevelItem fightLevelItem = _levelMenu.current._selectDown.GetComponent<FightLevelItem>();
                            if (fightLevelItem != null && fightLevelItem._taskState != GameEnum.NodeTaskState.Unknown)
                            {
                                bool _playExploreSound = false;
                                if (fightLevelItem._taskState == GameEnum.NodeTaskState.Complete ||
                                    fightLevelItem._taskState == GameEnum.NodeTaskState.Explore)
                                {
                                    _playExploreSound = true;
                                }

                                _levelMenu.current.ShowViewInfo(false);

                                _levelMenu.SelectDown();

                                UnityAI unityAI = GetComponent<UnityAI>();
                                if (unityAI != null)
                                {
                                    unityAI.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._地图节点事件__焦点切换);
                                }

                                if (_playExploreSound == true)
                                    _levelMenu.current.ShowViewInfo(true);
                            }
                        }
                    }
                }


                break;

            case InputControlService.InputCode.Left:
                if (_onFight == false)
                {
                    if (_waitInput < Time.time)
                    {
                        _waitInput = Time.time + _inputLockTime;
                        if (_levelMenu.current._selectLeft != null)
                        {

                            FightLevelItem fightLevelItem = _levelMenu.current._selectLeft.GetComponent<FightLevelItem>();
                            if (fightLevelItem != null && fightLevelItem._taskState != GameEnum.NodeTaskState.Unknown)
                            {
                                bool _playExploreSound = false;
                                if (fightLevelItem._taskState == GameEnum.NodeTaskState.Complete ||
                                    fightLevelItem._taskState == GameEnum.NodeTaskState.Explore)
                                {
                                    _playExploreSound = true;
                                }


                                _levelMenu.current.ShowViewInfo(false);

                                _levelMenu.SelectLeft();

                                UnityAI unityAI = GetComponent<UnityAI>();
                                if (unityAI != null)
                                {
                                    unityAI.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._地图节点事件__焦点切换);
                                }

                                if (_playExploreSound == true)
                                    _levelMenu.current.ShowViewInfo(true);
                            }
                        }

                    }
                }
                break;
            case InputControlService.InputCode.A:
                // Entry needs a focused node in Explore state. _onFight is set before EnterFight,
                // so further input is ignored for the whole camera move.
                if (_onFight == false && _levelMenu.current != null)
                {
                    //进入子关卡
                    
                    FightLevelItem fightLevelItem = _levelMenu.current.GetComponent<FightLevelItem>();
                    if (fightLevelItem != null && fightLevelItem._taskState == GameEnum.NodeTaskState.Explore )
                    {
                        _onFight = true;

                        EnterFight(fightLevelItem);
                    }

                }

                break;

            case InputControlService.InputCode.Start:
                break;
        }
    }

    /// <summary>
    /// Static entry that reruns the "arrived at node" step for the stored node. It depends on
    /// EnterFight having set both static fields. An existing live scene is reused, not created
    /// again.
    /// </summary>
    public static void ReloadCurrendFightRoom()
    {
        FightLevelItem fightLevelItem = currentFightLevelItem;
        if (fightLevelItem != null)
        {
            currentFightLevel.EnterFightMoveCameraComplete(fightLevelItem);
        }

    }
    /// <summary>
    /// Runs when the enter-fight camera move ends. It creates the live fight scene only for an
    /// Explore node without a controller, so a repeated call keeps the existing scene. It then
    /// switches off the map camera.
    /// </summary>
    void EnterFightMoveCameraComplete(FightLevelItem current)
    {
        if (current._taskState == GameEnum.NodeTaskState.Explore && current._nodeSceneCtrl == null)
        {
            GameObject go = Instantiate(current._nodePrefab) as GameObject;
            current._nodeSceneCtrl = go.GetComponent<MapNodeSceneCtrl>();

            //禁用节点场景的音频
            AudioListener audioListener = current._nodeSceneCtrl._nodeCamera.GetComponent<AudioListener>();
            if (audioListener != null)
            {
                audioListener.enabled = false;
            }

            // Only the root object's layer is changed to 11; its children keep their own layers.
            go.layer = 11;
        }


        UnityAI unityAI = GetComponent<UnityAI>();
        if (unityAI != null)
        {
            unityAI.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._地图节点事件__进入战斗完成);
        }

        // 4.禁用FightMap上的Camera  
        _fightMap._camera.enabled=false;

        _onFight = true;
    }
    /// <summary>
    /// Hides or shows renderers below tran, not on tran itself. Hiding tags each renderer with
    /// AutoChildrenRenderer. Showing re-enables only tagged renderers and removes the tag, so
    /// renderers that were off for other reasons stay off.
    /// </summary>
    void GameObjectChildrenRenderer(Transform tran,bool enabled)
    {
        for (int i = 0; i != tran.childCount; i++)
        {
            Renderer renderer = tran.GetChild(i).GetComponent<Renderer>();
            if (renderer != null)
            {
                if (enabled == false)
                {
                    renderer.enabled = false;
                    tran.GetChild(i).gameObject.AddComponent<AutoChildrenRenderer>();
                }
                else
                {
                    AutoChildrenRenderer autoChildrenRenderer = tran.GetChild(i).gameObject.GetComponent<AutoChildrenRenderer>();
                    if (autoChildrenRenderer != null)
                    {
                        renderer.enabled = true;
                        DestroyObject(autoChildrenRenderer);
                    }
                }
                
            }

            GameObjectChildrenRenderer(tran.GetChild(i), enabled);
        }
    }


    /// <summary>
    /// The settlement level and node are recorded for any node. The global and node triggers, the
    /// static fields, the camera save and the one-second fly-in to the node's enter position run
    /// only for Explore nodes.
    /// </summary>
    void EnterFight(FightLevelItem fightItem)
    {
        GameRuntime.Instance.sceneSettlement.sceneLevel = fightItem._levelScene;
        GameRuntime.Instance.sceneSettlement.sceneNode = fightItem._nodeScene;
        LevelMenuItem levelMenuItem = fightItem.GetComponent<LevelMenuItem>();



        if (fightItem._taskState == GameEnum.NodeTaskState.Explore)
        {
            GameGlobal.unityAI.Trigger(GameEnum.TriggerSource.UI,ThreadDefine.TriggerSelect._全局__进入战斗);

            UnityAI unityAI = GetComponent<UnityAI>();
            if (unityAI != null)
            {
                unityAI.Trigger(GameEnum.TriggerSource.UI,ThreadDefine.TriggerSelect._地图节点事件__进入战斗);
            }

            currentFightLevelItem = fightItem;
            currentFightLevel = this;

            //记录fightMap位置以待退出战斗时恢复位置
            lastCameraPos = _fightMap._camera.transform.position;

            GameDataSave.SceneInfo sceneInfo = GameDataSave.currSceneData._sceneState[currentFightLevelItem._levelScene];
            StartCoroutine(moveCameraToTargetPass(_fightMap._camera, levelMenuItem._enterFightCameraPos.position, 1,
                EnterFightMoveCameraComplete, fightItem));
        }

    }

    /// <summary>
    /// End of the win path: map camera on and menu input unlocked again.
    /// </summary>
    void ExitFightMoveCameraComplete(FightLevelItem current)
    {
        _fightMap._camera.enabled = true;
        _onFight = false;

        UnityAI unityAI = GetComponent<UnityAI>();
        if (unityAI != null)
        {
            unityAI.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._地图节点事件__退出战斗完成);
        }

    }

    /// <summary>
    /// End of the defeat path: same as the win path, then the level menu is reset through
    /// GotoSelectLastNodeIndex.
    /// </summary>
    void DefeatAndExitFightMoveCameraComplete(FightLevelItem current)
    {
        _fightMap._camera.enabled = true;
        _onFight = false;

        GotoSelectLastNodeIndex(current);

    }

    /// <summary>
    /// Resets the level menu through _levelMenu.Rest(); LoadFirstNode uses the same call from the
    /// menu root.
    /// </summary>
    void GotoSelectLastNodeIndex(FightLevelItem current)
    {
        List<FightLevelItem> levelItemList=new List<FightLevelItem>();
        GetLevelItemList(ref levelItemList);


        _levelMenu.Rest();
        LevelMenuItem levelMenuItem = null;

        if (levelMenuItem != null)
            _levelMenu.GotoSelect(levelMenuItem);
    }

    /// <summary>
    /// Called once from Update when the current node is Complete. A boss node fires its own
    /// completion trigger and returns without the exit coroutine, so the camera and menu stay in
    /// fight view for whatever handles that trigger.
    /// </summary>
    private void WinAndExitFight()
    {
        if (currentFightLevelItem != null)
        {
            GameGlobal.unityAI.Trigger(GameEnum.TriggerSource.UI,ThreadDefine.TriggerSelect._全局__退出战斗);
   
            UnityAI unityAI = GetComponent<UnityAI>();

            if (currentFightLevelItem._isBoss == true && unityAI != null)
            {
                unityAI.Trigger(GameEnum.TriggerSource.UI,ThreadDefine.TriggerSelect._地图节点事件__Boss节点完成);
                return;
            }

            if(unityAI != null)
                unityAI.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._地图节点事件__退出战斗);

            StartCoroutine(ExitCurrentSceneAndNewSceneNode());
        }
    }

    /// <summary>
    /// Win exit sequence. Input stays disabled throughout; the finished fight scene is photographed
    /// into the node's view, then destroyed; progress is saved; Unknown neighbours are opened and
    /// rendered; and the camera flies back before input is re-enabled.
    /// </summary>
    private IEnumerator ExitCurrentSceneAndNewSceneNode()
    {
        InputAi.disable = true;

        UnityAI ai=transform.GetComponent<UnityAI>();
        if (ai != null)
        {
            ai.Trigger(GameEnum.TriggerSource.UI,ThreadDefine.TriggerSelect._地图节点事件__退出战斗);
        }

        LevelMenuItem levelMenuItem = currentFightLevelItem.GetComponent<LevelMenuItem>();

        // 释放FightLevel上摄像机  
        _fightMap._camera.enabled = true;

        // 转化成图片文件
        currentFightLevelItem._nodeSceneCtrl._nodeCamera.targetTexture = currentFightLevelItem._nodeSceneCtrl.sceneNodeTexture;
        currentFightLevelItem._nodeSceneCtrl._nodeCamera.Render();

        // Photographing before Destroy keeps the node's final state as its menu picture.
        levelMenuItem._view.sprite = RenderTextureToSprite(currentFightLevelItem._nodeSceneCtrl.sceneNodeTexture, new Color32(19,255,0,255), 10);

        UnityAI viewAi = levelMenuItem._view.GetComponent<UnityAI>();
        if (viewAi != null)
        {
            viewAi.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._事件触发__完成);
        }

        Destroy(currentFightLevelItem._nodeSceneCtrl.gameObject);
        MapNodeSceneCtrl.FindRootInputSceneManage().replace(null);

        // Destroy takes effect at the end of the frame, so waiting one frame makes sure the fight
        // scene is gone before saving and rendering new nodes.
        yield return 0;

        GameDataSave.SceneInfo sceneInfo = GameDataSave.currSceneData._sceneState[currentFightLevelItem._levelScene];

        GameDataSave.currSceneData.Save();
        GameDataSave.currPlayerData.Save();
        GameDataSave.currSlotInfo.Save();

        if (closeSavePs == false)
        {
            // 保存场景截图
            if (ai != null)
            {
                GameDataSave.currSlotInfoItem().view = levelMenuItem._view.sprite.texture.EncodeToJPG();
            }
        }

        // 新开放的关卡孵化
        for (int i = 0; i != currentFightLevelItem._newOpenSceneLink.Length; i++)
        {
            // Only neighbours still Unknown are opened; neighbours already Explore or Complete
            // keep their state and picture. Each newly opened node is rendered on its own frame.
            if (currentFightLevelItem._newOpenSceneLink[i] != null &&
                currentFightLevelItem._newOpenSceneLink[i]._taskState == GameEnum.NodeTaskState.Unknown)
            {
                currentFightLevelItem._newOpenSceneLink[i]._taskState = GameEnum.NodeTaskState.Explore;
                LoadSceneNodeToView(currentFightLevelItem._newOpenSceneLink[i]);
                yield return null;
            }
        }

        currentFightLevelItem.UpdateLine();

        yield return StartCoroutine(moveCameraToTargetPass(_fightMap._camera, lastCameraPos, 1,
            ExitFightMoveCameraComplete, currentFightLevelItem));

        InputAi.disable = false;
    }

    /// <summary>
    /// Defeat path. It restores the hero's base HP plus the level bonus and refills the potion
    /// count, then tears down the fight scene and puts every node back to its starting state. After
    /// the camera returns it reloads the map views and finally sets state.Done for the caller.
    /// </summary>
    public IEnumerator DefeatAndExitFightCoroutine(CoroutineState state)
    {
        // 2.游戏数据更新之后退出战斗

        PlayerHeroData.HeroDefine heroDefine = PlayerHeroData.single.GetHeroDefineForNameSid(GameDataSave.currPlayerData._heroSid);
        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();

        GameObject heroPrefab = Resources.Load(heroDefine.prefabFile) as GameObject;
        // Base HP comes from the hero prefab's UnityAI. For example, a base of 100 with a
        // levels[level].hp of 20 gives 120; with no saved attributes only the base is used and the
        // bottle count is left unchanged.
        GameRuntime.Instance.player.heroHp = heroPrefab.GetComponent<UnityAI>().__hp;

        if (heroAttribute != null)
        {
            GameRuntime.Instance.player.hpBottle = heroAttribute.hpBottle+ heroAttribute.appendBottle;
            // The bottle count goes into userData slot 4, the same slot Update reads from the
            // scene player after a win.
            heroPrefab.GetComponent<UnityAI>()._unityAiLinkData._userData[4] = heroAttribute.hpBottle + heroAttribute.appendBottle;

            //按等级设置血量
            if (heroAttribute.level < heroDefine.levels.Length)
            {
                GameRuntime.Instance.player.heroHp += heroDefine.levels[heroAttribute.level].hp;
            }
        }
        
        _onFight = false;

        DestroyObject(currentFightLevelItem._nodeSceneCtrl.gameObject);
 
        yield return 0;
        // Reinitialising makes the root the only Explore node again; the Rest calls that follow
        // reset each item.
        InitAllSceneNodeState();

        List<FightLevelItem> fightLevelItems = new List<FightLevelItem>();
        GetLevelItemList(ref fightLevelItems);
        for (int i = 0; i != fightLevelItems.Count; i++)
        {
            fightLevelItems[i].Rest();
        }

        yield return StartCoroutine(moveCameraToTargetPass(_fightMap._camera, lastCameraPos, 1,
            DefeatAndExitFightMoveCameraComplete, currentFightLevelItem));
        
        

        // Reloads and renders views after the camera has returned; since only the root is Explore,
        // only its picture is rebuilt.
        yield return StartCoroutine(preLoadAllSceneCoroutine());

        MapNodeSceneCtrl.FindRootInputSceneManage().replace(null);

        state.Done = true;
   }

    public void DefeatAndExitFight(CoroutineState state)
    {
        StartCoroutine(DefeatAndExitFightCoroutine(state));
    }

    /// <summary>
    /// Polls the current node while a fight runs. _onFight is cleared before WinAndExitFight, so a
    /// Complete node triggers the win path only once.
    /// </summary>
    private void Update()
    {
        if (_onFight == true)
        {
            if (currentFightLevelItem != null)
            {
                if (currentFightLevelItem._taskState == GameEnum.NodeTaskState.Complete)
                {
                    UnityAI ai = currentFightLevelItem.GetComponent<UnityAI>();
                    if (ai != null)
                    {
                        ai.Trigger(GameEnum.TriggerSource.UI,ThreadDefine.TriggerSelect._地图节点事件__完成节点);
                    }

                    _onFight = false;

                    if (currentFightLevelItem._nodeSceneCtrl.scenePlayer != null)
                    {
                        GameRuntime.Instance.player.heroHp = currentFightLevelItem._nodeSceneCtrl.scenePlayer.HP;
                        // The hero's HP and the bottle count in userData slot 4 are copied back
                        // from the scene player, so they carry into the next fight.
                        GameRuntime.Instance.player.hpBottle = (int)currentFightLevelItem._nodeSceneCtrl.scenePlayer.userData[4];
                    }

                    WinAndExitFight();
                }
            }
        }
    }


    /// <summary>
    /// Removes every node's view and spot sprites, hides its view object and info, and calls Clear
    /// on each reachable item; items without a LevelMenuItem get only the Clear call.
    /// </summary>
    public void ClearSceneInfo()
    {
        List<FightLevelItem> fightLevelItems=new List<FightLevelItem>();
        GetLevelItemList(ref fightLevelItems);

        for (int i = 0; i != fightLevelItems.Count; i++)
        {
            LevelMenuItem levelMenuItem = fightLevelItems[i].GetComponent<LevelMenuItem>();
            if (levelMenuItem != null)
            {
                levelMenuItem._view.sprite = null;
                levelMenuItem._spot.sprite = null;
                levelMenuItem._view.transform.gameObject.SetActive(false);

                levelMenuItem.ShowViewInfo(false);
            }

            fightLevelItems[i].Clear();
        }
 
    }
}
