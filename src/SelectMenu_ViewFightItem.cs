/*
 * Drives a level-select menu whose entries preview and then host a fight. ViewFightSystem is a
 * SelectMenu, and its items are ViewFightItems. Each item spawns a ViewFightPoint marker that
 * shows a preview image and a localized name. StartFight and TryAgin both build the selected
 * item's scene from its prefab, switch every other enabled camera off, and signal the point, item
 * and menu UnityAI objects in that order before waiting on the scene's task state. EndFight turns
 * the recorded cameras back on and returns the menu camera to where it started. Each fight
 * coroutine sets the caller's CoroutineState.Done to true when it finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using static GameEnum;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Declares its own Awake, so Unity does not call the base SelectMenuItem Awake automatically;
/// GetBaseMethodInfo reaches it through reflection instead.
/// </summary>
public class ViewFightItem : SelectMenuItem {
    [HideInInspector]
    public Vector3            _cameraPosOrg = new Vector3();
    public Transform          _cameraEnterPos = null;
    public GameObject         _pointRes = null;
    public MapNodeSceneCtrl   _nodeSceneRes = null;   //关卡数据
    [HideInInspector]
    public int                _state = 0;   // 0是锁住, 1是开启战斗, 2是胜利,  3是失败
    [HideInInspector]
    public MapNodeSceneCtrl   _nodeSceneCtrl = null;

    [HideInInspector]
    public ViewFightPoint     _viewFightPoint = null;

    /// <summary>
    /// Localization key that UpdateViewFightPointName passes to LocalString.LocalStringFormat to
    /// build the marker's name text.
    /// </summary>
    public string              _localFormatName;
    /// <summary>
    /// Hash of the language the name text was last built for. Starting at -1 means the first Update
    /// rebuilds the name unless the current hash happens to be -1.
    /// </summary>
    int                        _lang = -1;

    public int                _userId;

    public int GetUserId()
    {
        return _userId;
    }

    public int GetState()
    {
        return _state;
    }

    /// <summary>
    /// Stores the state and tells the marker's UnityAI about it, using trigger id 3600 plus the
    /// state; for example, state 2 sends trigger 3602.
    /// </summary>
    public void SetState(int s)
    {
        _state = s;

        if (_viewFightPoint != null)
        {
            UnityAI aii = _viewFightPoint.GetComponent<UnityAI>();
            if (aii != null)
            {
                aii.Trigger(GameEnum.TriggerSource.Event, (ThreadDefine.TriggerSelect)(3600 + s), null); ;
            }
        }
    }

    /// <summary>
    /// Searches only the non-public instance members declared on SelectMenuItem. If no such method
    /// exists, this returns null and the caller's Invoke throws.
    /// </summary>
    MethodInfo GetBaseMethodInfo(string methodName)
    {
        Type t = typeof(SelectMenuItem);
        MethodInfo method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic);
        return method;
    }

    /// <summary>
    /// Runs the base Awake first. It then needs GetSelectMenu to return a ViewFightSystem, because
    /// the result is used without a null check.
    /// </summary>
    void Awake()
    {
        GetBaseMethodInfo("Awake").Invoke(this, null);

        ViewFightSystem aii = GetSelectMenu() as ViewFightSystem;
        if (_pointRes == null)
        {
            _pointRes = aii._viewPointRes; 
        }

        // The marker is parented with worldPositionStays false, so it keeps the prefab's local
        // offset relative to this item.
        GameObject pointRes = UnityEngine.Object.Instantiate(_pointRes);
        pointRes.transform.SetParent(this.transform, false);
        _viewFightPoint = pointRes.GetComponent<ViewFightPoint>();

        _cameraPosOrg = aii._camera.transform.position;
    }

    void UpdateViewFightPointName()
    {
        // The text is reformatted only when the language hash changes, not on every frame.
        if (_lang != LocalString.currLanguagesHash)
        {
            _lang = LocalString.currLanguagesHash;
            if (_viewFightPoint != null && _viewFightPoint._name != null)
            {
                _viewFightPoint._name.text = LocalString.LocalStringFormat(_localFormatName);
            }
        }
    }

    /// <summary>
    /// Called once for every item by ViewFightSystem.LoadAllView. It loads a texture from _dirPath
    /// followed by the scene prefab's name.
    /// </summary>
    public void LoadViewIconFight()
    {
        if (_nodeSceneRes != null && _viewFightPoint != null)
        {
            ViewFightSystem aii = GetSelectMenu() as ViewFightSystem;
            Texture tex = Resources.Load(aii._dirPath + "/" + _nodeSceneRes.gameObject.name, typeof(Texture)) as Texture;
            if (tex != null)
            {
                // Sprite.Create needs this 800 by 450 rect to lie inside the texture, and the cast
                // needs the loaded asset to be a Texture2D.
                Rect ri = new Rect(0, 0, 800, 450);
                _viewFightPoint._view.sprite = Sprite.Create((Texture2D)tex, ri, new Vector2(0.5f, 0.5f));
            }
        }
    }

    public GameObject GetViewFightPoint()
    {
        if (_viewFightPoint != null)
        {
            return _viewFightPoint.gameObject;
        }
        return null;
    }

    void Update()
    {
        UpdateViewFightPointName();
    }

    /// <summary>
    /// Captures the live fight scene's current camera view as the marker image; it does nothing
    /// until a fight has created _nodeSceneCtrl.
    /// </summary>
    public void UpdatViewIcon()
    {
        if (_viewFightPoint != null && _nodeSceneCtrl != null)
        {
            _viewFightPoint._view.sprite = _nodeSceneCtrl.RenderToSprite();
        }
    }

    public Sprite GetSceneNodeView()
    {
        if (_nodeSceneRes != null)
        {
            return LoadSceneNodeToView(_nodeSceneRes.gameObject);
        }
        return null;
    }

    /// <summary>
    /// Builds a throwaway copy of the scene prefab, renders one frame of it into a sprite, and
    /// schedules the copy for destruction. It returns null if the prefab is null.
    /// </summary>
    public Sprite LoadSceneNodeToView(GameObject nodeSceneRes)
    {
        Sprite ssprite = null;
        GameObject sscene = nodeSceneRes;
        if (sscene != null)
        {
            // Awake runs during Instantiate, so the static flag must be set before the call and
            // cleared after it; otherwise the copy's generator components would see it as enabled.
            UAiSceneRoleGenerator.disableGenerator = true;
            GameObject node = UnityEngine.Object.Instantiate(sscene);
            UAiSceneRoleGenerator.disableGenerator = false;

            if (node != null)
            {
                MapNodeSceneCtrl nodeSceneCtrl = node.GetComponent<MapNodeSceneCtrl>();
                nodeSceneCtrl._nodeCamera.targetTexture = nodeSceneCtrl.sceneNodeTexture;

                // The copy is stopped and its audio listener muted so that rendering the preview
                // does not run the scene or add a second listener.
                nodeSceneCtrl.StopSceneNode(true);
                AudioListener audioListener = nodeSceneCtrl._nodeCamera.GetComponent<AudioListener>();
                if (audioListener != null)
                {
                    audioListener.enabled = false;
                }

                ssprite = nodeSceneCtrl.RenderToSprite();

                // Object.Destroy takes effect at the end of the frame, after the sprite has
                // already been taken.
                GameObject.Destroy(node);
            }
        }
        return ssprite;
    }
}

/// <summary>
/// Plain holder for the renderer and text mesh that ViewFightItem writes the preview sprite and
/// localized name into.
/// </summary>
public class ViewFightPoint : MonoBehaviour {
    public SpriteRenderer _view;
    public TextMesh _name;
    // Use this for initialization
    void Start () {
	}	
	// Update is called once per frame
	void Update () {
	}
}

public class ViewFightSystem : SelectMenu {

    public string               _dirPath = null;             //关卡路径
    public GameObject           _viewPointRes = null;          //战斗视图模板
    Vector3                     _cameraPosOrg;
    /// <summary>
    /// Cameras switched off by StartFight or TryAgin; EndFight turns them back on and empties the
    /// list.
    /// </summary>
    List<Camera> _disbaleCamera = null;

    void Awake()
    {
        // The list is created before the base Awake runs, so that it exists for anything the base
        // setup triggers.
        _disbaleCamera = new List<Camera>();
        GetBaseMethodInfo("Awake").Invoke(this, null);
    }

    public MethodInfo GetBaseMethodInfo(string methodName)
    {
        Type t = typeof(SelectMenu);
        MethodInfo method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        return method;
    }

    void Start()
    {
        // The camera position is captured before the base Start runs; EndFight moves the camera
        // back to this point.
        _cameraPosOrg = _camera.transform.position;
        GetBaseMethodInfo("Start").Invoke(this, null);

        // The base Update is looked up once and cached, so the per-frame call does not repeat the
        // reflection search.
        _baseUpdate = GetBaseMethodInfo("Update");
        LoadAllView();
    }

    MethodInfo _baseUpdate = null;
    void Update()
    {
        if (_baseUpdate != null)
        {
            _baseUpdate.Invoke(this, null);
        }
    }

    //加载所有模板视图
    public void LoadAllView()
    {
        SelectMenu selectMenu = GetComponent<SelectMenu>();
        List<SelectMenuItem> simList = selectMenu.GetAllSelectMenuItem();
        // Every menu item must be a ViewFightItem; any other type would become null after the cast
        // and throw.
        for (int i = 0; i != simList.Count; ++i)
        {
            ViewFightItem viewFightItem = simList[i] as ViewFightItem;
            viewFightItem.LoadViewIconFight();
        }
    }
    
    /// <summary>
    /// Moves the camera in a straight line from where it stands now to the target. Because elapsed
    /// time is clamped to moveTime, the last frame lands exactly on the target and the loop ends.
    /// With moveTime 1 and 0.25 s elapsed, the camera sits a quarter of the way along.
    /// </summary>
    private IEnumerator moveCameraToTargetPass(Camera camera, Vector3 target, float moveTime)
    {
        // http://answers.unity3d.com/questions/29601/very-easy-method-to-interpolate-between-array-node.html
        float startTime = Time.time;
        Vector3 pos = camera.transform.position;

        while (true)
        {
            float time = Math.Min(moveTime, Time.time - startTime);

            float x = pos.x + ((target.x - pos.x)) * (time / moveTime);
            float y = pos.y + ((target.y - pos.y)) * (time / moveTime);
            float z = pos.z + ((target.z - pos.z)) * (time / moveTime);
            camera.transform.position = new Vector3(x, y, z);
            if (time == moveTime)
            {
                break;
            }
            yield return 0;
        }

    }

    /// <summary>
    /// Fires the event without waiting, in this order: the current item's marker, then the item,
    /// then this menu. Any of the three can lack a UnityAI, and that one is simply skipped.
    /// </summary>
    void SendTriggerEvent(ThreadDefine.TriggerSelect e)
    {
        SelectMenu selectMenu = this as SelectMenu;
        ViewFightItem currentVF = selectMenu.current as ViewFightItem;
        UnityAI ai = GetComponent<UnityAI>();
        UnityAI itemAi = currentVF.GetComponent<UnityAI>();
        UnityAI pointAi = currentVF._viewFightPoint != null ? currentVF._viewFightPoint.GetComponent<UnityAI>() : null;
        if (pointAi != null)
        {
            pointAi.Trigger(GameEnum.TriggerSource.Event, e, null);
        }
        if (itemAi != null)
        {
            itemAi.Trigger(GameEnum.TriggerSource.Event, e, null);
        }
        if (ai != null)
        {
            ai.Trigger(GameEnum.TriggerSource.Event, e, null); ;
        }
    }

    /// <summary>
    /// Same order as SendTriggerEvent, but each receiver's triggered group must reach _delete
    /// before the next receiver is triggered, so the responses run one after another.
    /// </summary>
    IEnumerator SendTriggerEventWait(ThreadDefine.TriggerSelect e)
    {
        SelectMenu selectMenu = this as SelectMenu;
        ViewFightItem currentVF = selectMenu.current as ViewFightItem;
        UnityAI ai = GetComponent<UnityAI>();
        UnityAI itemAi = currentVF.GetComponent<UnityAI>();
        UnityAI pointAi = currentVF._viewFightPoint != null ? currentVF._viewFightPoint.GetComponent<UnityAI>() : null;

        RealTimeGroupExecute rtge;

        if (pointAi != null)
        {
            rtge = pointAi.TriggerWait(GameEnum.TriggerSource.Event, e, null);
            if (rtge != null)
            {
                while (!rtge._delete)
                {
                    yield return 1;
                }
            }
        }
        if (itemAi != null)
        {
            rtge = itemAi.TriggerWait(GameEnum.TriggerSource.Event, e, null);
            if (rtge != null)
            {
                while (!rtge._delete)
                {
                    yield return 1;
                }
            }
        }
        if (ai != null)
        {
            rtge = ai.TriggerWait(GameEnum.TriggerSource.Event, e, null); ;
            if (rtge != null)
            {
                while (!rtge._delete)
                {
                    yield return 1;
                }
            }

        }
    }

    //重试
    public IEnumerator TryAgin(CoroutineState state)
    {
        SelectMenu selectMenu = this as SelectMenu;
        ViewFightItem currentVF = selectMenu.current as ViewFightItem;

        // The earlier scene is destroyed and one frame is yielded so that the Destroy has taken
        // effect before the new copy is built.
        if (currentVF._nodeSceneCtrl != null)
        {
            UnityEngine.Object.Destroy(currentVF._nodeSceneCtrl.gameObject);
            yield return 1;
        }

        if (currentVF._nodeSceneRes != null)
        {
            GameObject node = UnityEngine.Object.Instantiate(currentVF._nodeSceneRes.gameObject);
            currentVF._nodeSceneCtrl = node.GetComponent<MapNodeSceneCtrl>();
            AudioListener audioListener = currentVF._nodeSceneCtrl._nodeCamera.GetComponent<AudioListener>();
            if (audioListener != null)
            {
                audioListener.enabled = false;
            }
            // Only the root object's layer is set here; child objects keep the layers they already
            // have.
            node.layer = 11;
        }
        // Every enabled camera except the fight scene's own camera is switched off and recorded.
        // The menu camera is switched off explicitly as well.
        Camera[] cameras = Camera.allCameras;
        for (int i = 0; i != cameras.Length; ++i)
        {
            if (cameras[i] != null && cameras[i].enabled && !cameras[i].Equals(currentVF._nodeSceneCtrl._nodeCamera))
            {
                _disbaleCamera.Add(cameras[i]);
                cameras[i].enabled = false;
            }
        }
        _camera.enabled = false;

        SendTriggerEvent(ThreadDefine.TriggerSelect._缩略图战斗系统__重试);
        SendTriggerEvent(ThreadDefine.TriggerSelect._缩略图战斗系统__进入战斗完成);
        SendTriggerEvent(ThreadDefine.TriggerSelect._缩略图战斗系统__战斗开始);

        // Waits until the scene leaves its Init state. Then either the victory chain or the defeat
        // chain runs, followed by the end-of-fight chain.
        while (currentVF._nodeSceneCtrl.GetTaskState() == MapNodeSceneCtrl.TaskState.Init)
        {
            yield return 1;
        }

        if (currentVF._nodeSceneCtrl.GetTaskState() == MapNodeSceneCtrl.TaskState.Victory)
        {
            yield return SendTriggerEventWait(ThreadDefine.TriggerSelect._缩略图战斗系统__战斗胜利);
        }

        if (currentVF._nodeSceneCtrl.GetTaskState() == MapNodeSceneCtrl.TaskState.Defeat)
        {
            // The state is set back to Combat before the defeat events are sent, so a Defeat state
            // is handled once.
            currentVF._nodeSceneCtrl.SetTaskState(MapNodeSceneCtrl.TaskState.Combat);
            yield return SendTriggerEventWait(ThreadDefine.TriggerSelect._缩略图战斗系统__战斗失败);
        }

        yield return SendTriggerEventWait(ThreadDefine.TriggerSelect._缩略图战斗系统__战斗结束);
        // Done is set only after the scene reports finishFight, even though the end-of-fight
        // events have already been handled.
        while (!currentVF._nodeSceneCtrl.finishFight)
        {
            yield return 1;
        }
        state.Done = true;
        yield break;
    }

    //进入战斗
    public IEnumerator StartFight(CoroutineState state)
    {
        SelectMenu selectMenu = this as SelectMenu;
        ViewFightItem currentVF = selectMenu.current as ViewFightItem;
                
        SendTriggerEvent(ThreadDefine.TriggerSelect._缩略图战斗系统__进入战斗);
        yield return StartCoroutine(moveCameraToTargetPass(_camera, currentVF._cameraEnterPos.transform.position, 1.0f));

        if (currentVF._nodeSceneRes != null)
        {
            GameObject node = UnityEngine.Object.Instantiate(currentVF._nodeSceneRes.gameObject);
            currentVF._nodeSceneCtrl = node.GetComponent<MapNodeSceneCtrl>();
            AudioListener audioListener = currentVF._nodeSceneCtrl._nodeCamera.GetComponent<AudioListener>();
            if (audioListener != null)
            {
                audioListener.enabled = false;
            }
            node.layer = 11;
        }

        Camera[] cameras = Camera.allCameras;

        for (int i = 0; i != cameras.Length; ++i)
        {
            if (cameras[i] != null && cameras[i].enabled && !cameras[i].Equals(currentVF._nodeSceneCtrl._nodeCamera))
            {
                _disbaleCamera.Add(cameras[i]);
                cameras[i].enabled = false;
            }
        }
        _camera.enabled = false;

        SendTriggerEvent(ThreadDefine.TriggerSelect._缩略图战斗系统__进入战斗完成);
        SendTriggerEvent(ThreadDefine.TriggerSelect._缩略图战斗系统__战斗开始);
        
        while (currentVF._nodeSceneCtrl.GetTaskState() == MapNodeSceneCtrl.TaskState.Init)
        {
            yield return 1;
        }
        
        if (currentVF._nodeSceneCtrl.GetTaskState() == MapNodeSceneCtrl.TaskState.Victory)
        {
            yield return SendTriggerEventWait(ThreadDefine.TriggerSelect._缩略图战斗系统__战斗胜利);
        }

        if (currentVF._nodeSceneCtrl.GetTaskState() == MapNodeSceneCtrl.TaskState.Defeat)
        {
            currentVF._nodeSceneCtrl.SetTaskState(MapNodeSceneCtrl.TaskState.Combat);
            yield return SendTriggerEventWait(ThreadDefine.TriggerSelect._缩略图战斗系统__战斗失败);
        }

        yield return SendTriggerEventWait(ThreadDefine.TriggerSelect._缩略图战斗系统__战斗结束);
        while (!currentVF._nodeSceneCtrl.finishFight)
        {
            yield return 1;
        }
        state.Done = true;
        yield break;
    }

    //退出战斗
    public IEnumerator EndFight(CoroutineState state)
    {
        SelectMenu selectMenu = this as SelectMenu;
        ViewFightItem currentVF = selectMenu.current as ViewFightItem;
        
        for (int i = 0; i != _disbaleCamera.Count; ++i)
        {
            if (_disbaleCamera[i] != null && _disbaleCamera[i] != null)
            {
                _disbaleCamera[i].enabled = true;
            }
        }

        _disbaleCamera.Clear();
        // The menu camera is switched on even when it was not in the recorded list.
        _camera.enabled = true;

        if (currentVF._nodeSceneCtrl != null)
        {
            UnityEngine.Object.Destroy(currentVF._nodeSceneCtrl.gameObject);
        }

        SendTriggerEvent(ThreadDefine.TriggerSelect._缩略图战斗系统__退出战斗);
        yield return StartCoroutine(moveCameraToTargetPass(_camera, _cameraPosOrg, 1.0f));
        SendTriggerEvent(ThreadDefine.TriggerSelect._缩略图战斗系统__退出战斗完成);
        selectMenu.disableInput = false;
        state.Done = true;
        yield break;
    }

    //更新当前视图
    public void UpdateCurrentItemView()
    {
        SelectMenu selectMenu = this as SelectMenu;
        ViewFightItem currentVF = selectMenu.current as ViewFightItem;
        currentVF.UpdatViewIcon();
    }

    /// <summary>
    /// Sends the refresh trigger only to each item's own UnityAI, not to its marker's UnityAI.
    /// </summary>
    public void RefreshAllSelectMenuItem()
    {
        SelectMenu selectMenu = GetComponent<SelectMenu>();
        List<SelectMenuItem> simList = selectMenu.GetAllSelectMenuItem();
        for (int i = 0; i != simList.Count; ++i)
        {
            ViewFightItem viewFightItem = simList[i] as ViewFightItem;
            UnityAI aii = viewFightItem.GetComponent<UnityAI>();
            if(aii!=null)
            {
                aii.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._缩略图战斗系统__刷新, null); ;
            }
        }
    }
}


/// <summary>
/// A UnityAI whose start and fixed-step updates come from Unity's Start and FixedUpdate. Because it
/// implements the pointer interfaces, the EventSystem sends press and release events to it.
/// </summary>
public class UiCardTouchAi : UnityAI, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerUpHandler
{
    // Use this for initialization
    void Start() {

        AiStart();
    }

    // Update is called once per frame
    void FixedUpdate() {
        AiFixedUpdate();
    }

    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
    }

    public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
    }
}
