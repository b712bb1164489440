/*
 * Drives a grid map of scene nodes, where each node has a paused 3D scene and a 2D view tile
 * showing a snapshot of it, and the main camera flies between tiles, into a scene to fight and
 * back out. Input moves the selection through _randomMapMesh and starts or ends a fight, and
 * Update ends the fight once the current node's task is Complete. Camera moves and scene
 * transitions run as coroutines that hold _working, and Input and the completion check in Update
 * wait while it is set. Leaving a completed non-boss branch node rolls new neighbour nodes, which
 * hold only a prefab path until first entered.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;


public class FightScene : MonoBehaviourInput {
	public GameObject _mapLeveManage;
	public GameObject _mapNodeViewRes;
	public Transform _sceneNodeParent;
	public Transform _sceneViewParent;
	public InputAi	 _inputAi;

	public int _sceneHorizontalSpace = 1000;
	public int _sceneVerticalSpace = 1000;
	/// <summary>
	/// Grid step of the view tiles in world units; tiles sit 10000 above the origin on y, so cell
	/// (2,-1) lands at (60, 9980) with these defaults.
	/// </summary>
	public int _viewHorizontalSpace = 30;
	public int _viewVerticalSpace = 20;

	public Text _capText;
	public Camera _camera;
	public SpriteRenderer _bg;
	public Transform _focus;

	/// <summary>
	/// Durations in seconds of the linear camera moves used by FocusChange, EnterCurrentScenePass
	/// and ExitCurrentScene.
	/// </summary>
	public float	_cameraSelectMoveTime = 0.2f;
	public float	_cameraEnterMoveTime = 1;
	public float	_cameraExitMoveTime = 1;

	public int		_currentSelect;
	public int		_randomMapNodeGroupIndex;
	public FightUi	_fightUiRes;

	public InputAi inputAi{
		get{ return _inputAi;}
		set{ _inputAi = value;}
	}

	/// <summary>
	/// True from entering a node until leaving it; Update looks for a Complete task only while this
	/// is set.
	/// </summary>
	private bool		_onFight = false;
	/// <summary>
	/// Held by each camera-move coroutine for its whole run, so a second transition or selection
	/// move cannot start mid-flight.
	/// </summary>
	private bool		_working = false;
	private RandomMapMesh _randomMapMesh;
	/// <summary>
	/// Tile the camera last focused, letting FocusChange skip the move when a Move call left the
	/// selection where it was.
	/// </summary>
	private RandomMapMesh.NodeMesh 	_lastNodeMesh;
	private int			_lastSceneCap;
	/// <summary>
	/// Set in Awake, so it refers to the most recently awoken FightScene.
	/// </summary>
	private static FightScene s_fightScene;
	private MapLeveManage.LeveNodeRealtime	_fightSceneRealtime;

	public static FightScene fightScene{
		get{return s_fightScene;}
	}

	/// <summary>
	/// Null until a FightScene has awoken.
	/// </summary>
	public static RandomMapMesh.NodeMesh currentNodeMesh{
		get{
			if(s_fightScene != null)
				return s_fightScene._randomMapMesh.current;
			return null;
		}
	}

	void Awake(){
		s_fightScene = this;
		// -1 makes the first Update write the cap text unless the cap itself is -1.
		_lastSceneCap = -1;
		_randomMapMesh = RandomMapMesh.Create(20,20);
		_randomMapMesh.center = new RandomMapMesh.NodeMesh();
		// Realtime data for (0,0) supplies the background sprite and every scene node drawn for
		// this map.
		_fightSceneRealtime = MapLeveManage.GetFightSceneRealtime(0,0);
	}

	// Use this for initialization
	void Start () {
		// An empty sprite name keeps whatever background the SpriteRenderer already has.
		if( !_fightSceneRealtime._bgSprite.Equals(string.Empty)){
			_bg.sprite = Resources.Load(_fightSceneRealtime._bgSprite, typeof(Sprite)) as Sprite;
		}
		MapLeveManage.LeveNodeRealtime.SceneNodeInfo nodeInfo = _fightSceneRealtime.GetSceneNode();
		GameObject sceneModel = Resources.Load(nodeInfo._sceneFile) as GameObject;
		if( sceneModel != null ){
			// The origin is a branch, so completing it can open new neighbours.
			AddSceneNode(0,0,sceneModel,true,false);
			_lastNodeMesh = _randomMapMesh.center;
			_focus.position = _randomMapMesh.center._mapNodeViewCtrl._focusPos.position;
			// A 0.001 s move puts the camera on the first tile almost at once, still through the
			// coroutine so _working is held meanwhile.
			StartCoroutine(moveCameraToTargetPass(_randomMapMesh.center._mapNodeViewCtrl._cameraSelectPos.position,0.001f));
		}
	}

	/// <summary>
	/// Creates a node with its scene instantiated at once, paused and marked Explore, plus its view
	/// tile whose sprite is filled by an end-of-frame snapshot. Any node already in the cell is
	/// replaced; always returns true.
	/// </summary>
	public bool AddSceneNode(int horizontal , int vertical , GameObject sceneNodePrefab ,bool isBranch, bool isBoss){
		_randomMapMesh[horizontal,vertical] = new RandomMapMesh.NodeMesh();
		_randomMapMesh[horizontal,vertical]._branch = isBranch;
		_randomMapMesh[horizontal,vertical]._isBoss = isBoss;

		GameObject go = (GameObject)Instantiate(sceneNodePrefab);
		_randomMapMesh[horizontal,vertical]._mapNodeSceneCtrl = go.GetComponent<MapNodeSceneCtrl>();
		go.transform.SetParent(_sceneNodeParent);
		
		GameObject goView = (GameObject)Instantiate(_mapNodeViewRes);
		MapNodeViewCtrl mapNodeViewCtrl = goView.GetComponent<MapNodeViewCtrl>();
		_randomMapMesh[horizontal,vertical]._mapNodeViewCtrl = mapNodeViewCtrl;
		mapNodeViewCtrl.transform.SetParent(_sceneViewParent);
		mapNodeViewCtrl.transform.position = new Vector3(horizontal * _viewHorizontalSpace, vertical * _viewVerticalSpace + 10000, mapNodeViewCtrl.transform.position.z);

		// Paused straight away so the scene does not run until the camera enters it.
		_randomMapMesh[horizontal,vertical]._mapNodeSceneCtrl.StopSceneNode(true);

		_randomMapMesh[horizontal,vertical]._taskState = GameEnum.NodeTaskState.Explore;
		StartCoroutine(CameraRenderToView(_randomMapMesh.current._mapNodeSceneCtrl.sceneNodeTexture,mapNodeViewCtrl._viewPlane));

		return true;
	}

	/// <summary>
	/// Waits for the end of a rendered frame so the scene camera has drawn into the render texture
	/// before its pixels are copied into the tile sprite.
	/// </summary>
	private IEnumerator CameraRenderToView(RenderTexture renderTexture, SpriteRenderer viewPlane){
		int frame = Time.renderedFrameCount;
		while(frame != Time.renderedFrameCount){
			yield return 1;
		}
		yield return new WaitForEndOfFrame();
		viewPlane.sprite = RenderTextureToSprite(renderTexture);
	} 

	/// <summary>
	/// Adds a neighbour that stores only its prefab path and the Unknown state;
	/// EnterCurrentScenePass loads the scene on first entry. It also draws a link line from the
	/// current tile to the new one and always returns true.
	/// </summary>
	public bool AddReadySceneNode(int horizontal , int vertical , string sceneNodePrefab , bool isBranch , bool isBoss){
		_randomMapMesh[horizontal,vertical] = new RandomMapMesh.NodeMesh();
		_randomMapMesh[horizontal,vertical]._mapNodePrefab = sceneNodePrefab;
		_randomMapMesh[horizontal,vertical]._branch = isBranch;
		_randomMapMesh[horizontal,vertical]._isBoss = isBoss;
		_randomMapMesh[horizontal,vertical]._taskState = GameEnum.NodeTaskState.Unknown;

		GameObject goView = (GameObject)Instantiate(_mapNodeViewRes);
		MapNodeViewCtrl mapNodeViewCtrl = goView.GetComponent<MapNodeViewCtrl>();
		_randomMapMesh[horizontal,vertical]._mapNodeViewCtrl = mapNodeViewCtrl;
		mapNodeViewCtrl.transform.SetParent(_sceneViewParent);
		mapNodeViewCtrl.transform.position = new Vector3(horizontal * _viewHorizontalSpace, vertical * _viewVerticalSpace + 10000, mapNodeViewCtrl.transform.position.z);

		int currentLocationX = _randomMapMesh.currentX;
		int currentLocationY = _randomMapMesh.currentY;
		Vector3 currentSidePos , newSidePos;
		BoxCollider currentCollider = _randomMapMesh.current._mapNodeViewCtrl.GetComponent<BoxCollider>();
		BoxCollider newCollider = mapNodeViewCtrl.GetComponent<BoxCollider>();
		// Link endpoints are chosen per axis from the relative cell position: facing edges when
		// the cells differ, centres when they match. Example: a new node to the right in the same
		// row links current's right edge to the new tile's left edge at their vertical centres.
		if(currentLocationX < horizontal){
			currentSidePos.x = currentCollider.bounds.max.x;
			newSidePos.x = newCollider.bounds.min.x;
		}else if(currentLocationX == horizontal){
			currentSidePos.x = currentCollider.bounds.min.x + currentCollider.bounds.size.x/2;
			newSidePos.x = newCollider.bounds.min.x + newCollider.bounds.size.x/2;;
		}else{
			currentSidePos.x = currentCollider.bounds.min.x;
			newSidePos.x = newCollider.bounds.max.x;
		}
		if(currentLocationY < vertical){
			currentSidePos.y = currentCollider.bounds.max.y;
			newSidePos.y = newCollider.bounds.min.y;
		}else if(currentLocationY == vertical){
			currentSidePos.y = currentCollider.bounds.min.y + currentCollider.bounds.size.y/2;
			newSidePos.y = newCollider.bounds.min.y + newCollider.bounds.size.y/2;;
		}else{
			currentSidePos.y = currentCollider.bounds.min.y;
			newSidePos.y = newCollider.bounds.max.y;
		}
		// Both ends use the near face of their collider on z.
		currentSidePos.z = currentCollider.bounds.min.z;
		newSidePos.z = newCollider.bounds.min.z;
		
		// The line is a child of the current tile, 0.5 wide, cyan, on layer 10.
		MultiLineRenderer line = MultiLineRenderer.Create(_randomMapMesh.current._mapNodeViewCtrl.transform,0.5f,0.5f,new Color(0,1,1,1));
		line.AddLine(currentSidePos , newSidePos);
		line.SetLayer(10);
		
		return true;

	}

	// Update is called once per frame
	void Update () {
		// Refreshed only when the cap changes, and before the _working check so it still updates
		// during transitions.
		if ( _lastSceneCap != GameDataSave.currCap) {
			_lastSceneCap = GameDataSave.currCap;
			_capText.text = GameDataSave.currCap.ToString();
		}

		if ( _working )
			return;

		// A completed boss node skips opening new nodes and fires the boss-complete event instead.
		if (_onFight && _randomMapMesh.current != null && _randomMapMesh.current._taskState == GameEnum.NodeTaskState.Complete ) {
			_onFight = false;
			if( _randomMapMesh.current._isBoss){
				StartCoroutine(ExitCurrentScene(false,true));
			}else{
				StartCoroutine(ExitCurrentScene(true,false));
			}
		}

	}

	/// <summary>
	/// Collects the free neighbours of the current cell as codes (-1/1 for x-1/x+1, -2/2 for
	/// y-1/y+1), then places nodes on random free sides, removing each used side so no two land in
	/// one cell. Example: with all four sides free, Random.Range(1,4) gives 1 to 3 passes. Only a
	/// node from the first pass (i == 0) is a branch, so only it can grow further.
	/// </summary>
	void randomNewOpenNode(){
		int current_x = _randomMapMesh.currentX;
		int current_y = _randomMapMesh.currentY;
		List<int> slider = new List<int>();
		if( _randomMapMesh[current_x-1,current_y] == null){
			slider.Add(-1);
		}
		if( _randomMapMesh[current_x+1,current_y] == null){
			slider.Add(1);
		}
		if( _randomMapMesh[current_x,current_y-1] == null){
			slider.Add(-2);
		}
		if( _randomMapMesh[current_x,current_y+1] == null){
			slider.Add(2);
		}
		int splits = UnityEngine.Random.Range(1,slider.Count);
		splits = Math.Min(splits , slider.Count);
		for (int i = 0; i != splits ; ++i) {
			MapLeveManage.LeveNodeRealtime.SceneNodeInfo nodeInfo = _fightSceneRealtime.GetSceneNode();
			bool isBoss = false;
			if( nodeInfo._type == MapLeveManage.LeveNodeRealtime.SceneNodeInfo.Type.Boss)
				isBoss = true;
			// An empty scene file skips the pass without using up its side, and the pass still
			// counts toward splits.
			if( nodeInfo._sceneFile.Equals( string.Empty))
				continue;
			bool branch = false;
			if( i == 0)
				branch = true;
			int newNodeDir = UnityEngine.Random.Range(0,slider.Count);
			switch(slider[newNodeDir]){
			case -1:AddReadySceneNode(current_x-1,current_y,nodeInfo._sceneFile,branch,isBoss);break;
			case  1:AddReadySceneNode(current_x+1,current_y,nodeInfo._sceneFile,branch,isBoss);break;
			case -2:AddReadySceneNode(current_x,current_y-1,nodeInfo._sceneFile,branch,isBoss);break;
			case  2:AddReadySceneNode(current_x,current_y+1,nodeInfo._sceneFile,branch,isBoss);break;
			}
			slider.RemoveAt(newNodeDir);
		}
	}

	/// <summary>
	/// Moves the focus marker and camera to the selected tile, doing nothing if the selection did
	/// not change.
	/// </summary>
	public void FocusChange(){
		if( _lastNodeMesh == _randomMapMesh.current)
			return;
		_lastNodeMesh = _randomMapMesh.current;
		_focus.position = _randomMapMesh.current._mapNodeViewCtrl._focusPos.position;
		StartCoroutine(moveCameraToTargetPass(_randomMapMesh.current._mapNodeViewCtrl._cameraSelectPos.position,_cameraSelectMoveTime));
	}

	 /// <summary>
	 /// Start toggles between entering and leaving the current node, A only enters, and direction
	 /// codes move the selection and refocus.
	 /// </summary>
	 public override void Input(InputControlService.InputCode inputCode){
		if( _working)
			return;
		switch (inputCode){
			case InputControlService.InputCode.Start:
				// A Complete node may already have had its scene destroyed by ExitCurrentScene, so
				// neither Start nor A enters it again.
				if( _randomMapMesh.current._taskState == GameEnum.NodeTaskState.Complete)
				   break;
				
				if(!_onFight){
					_onFight = true;
					UnityAI ai = GetComponent<UnityAI>();
					if( ai != null){
						ai.Trigger(GameEnum.TriggerSource.Input , ThreadDefine.TriggerSelect._地图节点事件__进入战斗);
					}
					// Without an enter position the camera stays and the scene is not resumed,
					// though _onFight is already set.
					if( _randomMapMesh.current._mapNodeViewCtrl._camerEnterPos != null)
						StartCoroutine(EnterCurrentScenePass());
				}else{
					_onFight = false;
					// A manual exit never opens new nodes or fires the boss event.
					StartCoroutine(ExitCurrentScene(false,false));
				}
				break;
			case InputControlService.InputCode.Up:
				_randomMapMesh.MoveUp();
				FocusChange();
				break;
			case InputControlService.InputCode.Right:
				_randomMapMesh.MoveRight();
				FocusChange();
				break;
			case InputControlService.InputCode.Down:
				_randomMapMesh.MoveDown();
				FocusChange();
				break;
			case InputControlService.InputCode.Left:
				_randomMapMesh.MoveLeft();
				FocusChange();
				break;
			case InputControlService.InputCode.A:
				if( _randomMapMesh.current._taskState != GameEnum.NodeTaskState.Complete && _randomMapMesh.current._mapNodeViewCtrl._camerEnterPos != null){ 
					_onFight = true;
					StartCoroutine(EnterCurrentScenePass());
				}
				break;
		}
	}

	/// <summary>
	/// Linear move from the camera's start position: at half of moveTime it is half way. Elapsed
	/// time is clamped to moveTime, so the last frame lands exactly on the target and ends the
	/// loop.
	/// </summary>
	private IEnumerator moveCameraToTargetPass(Vector3 target , float moveTime){
		_working = true;
		float startTime = Time.time;
		Vector3 pos = _camera.transform.position;
		while(true){
			float time = Math.Min(moveTime,Time.time-startTime);
			float x = pos.x + ( target.x - pos.x )*(time/moveTime);
			float y = pos.y + ( target.y - pos.y )*(time/moveTime);
			float z = pos.z + ( target.z - pos.z )*(time/moveTime);
			_camera.transform.position = new Vector3( x , y , z );
			if(time == moveTime)
				break;
			yield return 0;
		}
		_working = false;
	}
	
	/// <summary>
	/// Flies the camera to the node's enter position, then starts the node's scene according to its
	/// task state and shows its fight UI.
	/// </summary>
	private IEnumerator EnterCurrentScenePass(){
		_working = true;
		float startTime = Time.time;
		Vector3 pos = _camera.transform.position;
		Vector3 target = _randomMapMesh.current._mapNodeViewCtrl._camerEnterPos.position;
		while(true){
			float time = Math.Min(_cameraEnterMoveTime,Time.time-startTime);
			float x = pos.x + ( target.x - pos.x )*(time/_cameraEnterMoveTime);
			float y = pos.y + ( target.y - pos.y )*(time/_cameraEnterMoveTime);
			float z = pos.z + ( target.z - pos.z )*(time/_cameraEnterMoveTime);
			_camera.transform.position = new Vector3( x , y , z );
			if(time == _cameraEnterMoveTime){
				_camera.transform.position = target;
				break;
			}
			yield return 0;
		}
		switch(_randomMapMesh.current._taskState){
			case GameEnum.NodeTaskState.Unknown:
				// First entry of a ready node: load the stored prefab, snapshot it for the tile
				// while paused, then resume it below.
				if(_randomMapMesh.current._mapNodeSceneCtrl == null){ 
					UnityEngine.Object mapNodePrefab = Resources.Load(_randomMapMesh.current._mapNodePrefab);
					GameObject mapNodeScene = Instantiate(mapNodePrefab) as GameObject;
					_randomMapMesh.current._mapNodeSceneCtrl = mapNodeScene.GetComponent<MapNodeSceneCtrl>();
					_randomMapMesh.current._mapNodeViewCtrl._viewPlane.sprite = RenderTextureToSprite(_randomMapMesh.current._mapNodeSceneCtrl.sceneNodeTexture);
					_randomMapMesh.current._mapNodeSceneCtrl.StopSceneNode(true);
					mapNodeScene.transform.SetParent(_sceneNodeParent);
				}
				_randomMapMesh.current._mapNodeSceneCtrl.StopSceneNode(false);
				// After the first entry the node counts as Explore, so later entries only resume
				// it.
				_randomMapMesh.current._taskState = GameEnum.NodeTaskState.Explore;
				break;
			case GameEnum.NodeTaskState.Explore:
				_randomMapMesh.current._mapNodeSceneCtrl.StopSceneNode(false);
				break;
			case GameEnum.NodeTaskState.Complete:
				break;
		}
		if( _randomMapMesh.current._mapNodeSceneCtrl.fightUiAi){
			_randomMapMesh.current._mapNodeSceneCtrl.fightUiAi.gameObject.SetActive(true);
		}
		// One frame passes before the input cache is cleared and input unblocked.
		yield return 0;
		_inputAi.ClearInputCache();
		_working = false;
	}

	/// <summary>
	/// Hides the fight UI and pauses the scene, refreshes the tile snapshot through the node
	/// camera, flies back to the select position, then opens new nodes or fires events as the two
	/// flags say.
	/// </summary>
	private IEnumerator ExitCurrentScene(bool openNewNodePass , bool bossNodeCompleteEvent){
		_working = true;
		float startTime = Time.time;
		Vector3 pos = _camera.transform.position;
		Vector3 target = _randomMapMesh.current._mapNodeViewCtrl._cameraSelectPos.position;
		if( _randomMapMesh.current._mapNodeSceneCtrl.fightUiAi != null){
			_randomMapMesh.current._mapNodeSceneCtrl.fightUiAi.gameObject.SetActive(false);
		}
		_randomMapMesh.current._mapNodeSceneCtrl.StopSceneNode(true);
		Camera nodeCamera = _randomMapMesh.current._mapNodeSceneCtrl._nodeCamera.GetComponent<Camera>();
		if(nodeCamera != null){
			// The node camera draws into the scene texture so the end-of-frame snapshot shows the
			// scene as it was left.
			nodeCamera.targetTexture = _randomMapMesh.current._mapNodeSceneCtrl.sceneNodeTexture;
			yield return new WaitForEndOfFrame();
			_randomMapMesh.current._mapNodeViewCtrl._viewPlane.sprite = RenderTextureToSprite(_randomMapMesh.current._mapNodeSceneCtrl.sceneNodeTexture);
		}
		while(true){
			float time = Math.Min(_cameraExitMoveTime,Time.time-startTime);
			float x = pos.x + ( target.x - pos.x )*(time/_cameraExitMoveTime);
			float y = pos.y + ( target.y - pos.y )*(time/_cameraExitMoveTime);
			float z = pos.z + ( target.z - pos.z )*(time/_cameraExitMoveTime);
			_camera.transform.position = new Vector3( x , y , z );
			if(time == _cameraExitMoveTime){
				_camera.transform.position = target;
				break;
			}
			yield return 0;
		}
		// The scene object is destroyed once its node is complete but the view sprite keeps its last image.
		if(_randomMapMesh.current._mapNodeSceneCtrl != null && _randomMapMesh.current._taskState == GameEnum.NodeTaskState.Complete)
			GameObject.DestroyObject(_randomMapMesh.current._mapNodeSceneCtrl.gameObject);
		// New nodes open only when a branch node is left through the completed non-boss path.
		if( _randomMapMesh.current._branch && openNewNodePass ){
			randomNewOpenNode();
		}
		UnityAI unityAI = transform.GetComponent<UnityAI>();
		if( unityAI != null){
			// The boss event fires before the general exit event.
			if(bossNodeCompleteEvent)
				unityAI.Trigger(GameEnum.TriggerSource.UI,ThreadDefine.TriggerSelect._地图节点事件__Boss节点完成);
			unityAI.Trigger(GameEnum.TriggerSource.UI,ThreadDefine.TriggerSelect._地图节点事件__退出战斗);
		}
		_working = false;
	}

	/// <summary>
	/// Makes the current node's scene texture active, reads it into a new Texture2D sized from
	/// renderTexture, and wraps that in a sprite pivoted at its centre. The active texture is reset
	/// to null afterwards so later reads are not redirected.
	/// </summary>
	private Sprite RenderTextureToSprite(RenderTexture renderTexture){
		Rect rect = new Rect(0, 0, renderTexture.width, renderTexture.height);
		Texture2D uAvatarTex = new Texture2D(renderTexture.width, renderTexture.height);
		
		RenderTexture.active = _randomMapMesh.current._mapNodeSceneCtrl.sceneNodeTexture;
		uAvatarTex.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
		uAvatarTex.Apply();
		RenderTexture.active = null;
		
		return Sprite.Create(uAvatarTex, rect , new Vector2(0.5f, 0.5f) );
	}
	
}
