/*
 * Describes one battle room by area ID and room ID, and reads or writes that room's progress in
 * GameDataSave.currSceneData. Instance methods use the inspector fields _区域ID and _房间ID. Static
 * methods use s_区域ID and s_房间ID, which ApplyToCurrntFIght copies from an instance before a fight,
 * together with the scene resource path for FightLoadCtrl. Room IDs are 1-based, so room N maps to
 * index N-1 of the rom and star arrays. Start shows a star prefab for a room that already has
 * stars, and OKLine attaches the nested AITrackLine2 to draw a line between two transforms.
 */
using UnityEngine;

public class C战斗房间设置 : MonoBehaviour {

    public int _区域ID = 1;
	public int _房间ID = 1;
	public bool _开启新区域 = false; 
	public string _场景文件S;

    /// <summary>
    /// Static selection shared by every static accessor below; it stays at area 1, room 1 until
    /// ApplyToCurrntFIght copies an instance's values.
    /// </summary>
    public static bool s_开启新区域 = false; 
	public static int s_区域ID = 1;
	public static int s_房间ID = 1;
	public static int currentAreaID
	{
		get{return s_区域ID;}
		set{s_区域ID = value;}
	}

	public static int currentRomID
	{
		get{return s_房间ID;}
		set{s_房间ID = value;}
	}

    //星结点
    //-------------------------
    public Transform _星显位置;
    public GameObject _地图星资源;
    //-------------------------
	private void Start()
	{
		if (_地图星资源 == null)
			return ;
		if (_星显位置 == null)
			return ;
		// Room 3 reads star[2]. A star value of 0 or less shows nothing.
		int star = GameDataSave.currSceneData._sceneState[_区域ID].star[_房间ID - 1];
		if (star > 0 && _地图星资源 != null)
		{
			// Parenting with worldPositionStays false keeps the prefab's local transform relative
			// to the _星显位置 anchor.
			GameObject tie = GameObject.Instantiate(_地图星资源)as GameObject;
            tie.transform.SetParent(_星显位置,false);
            _地图星显 星显 = tie.GetComponent<_地图星显>();
            星显.OpenStar(star);
		}
	}

	public static void SetCurrentSceneState(GameDataSave.SceneState sceneState)
	{
		GameDataSave.currSceneData._sceneState[s_区域ID].rom[s_房间ID - 1 ]  = sceneState;
	}

	public static void SetCurrentSceneStar(int star)
	{
		// When the stored value is 7, the star is left as it is and the counter at
		// _achievementes[13] is not incremented. Any other stored value is overwritten, even by a
		// lower one.
		if (GameDataSave.currSceneData._sceneState[s_区域ID].star[s_房间ID - 1] != 7)
		{
			GameDataSave.currPlayerData._achievementes[13]._计数++;
			GameDataSave.currSceneData._sceneState[s_区域ID].star[s_房间ID - 1] = star;
		}
	}

	public static void SetNextSceneState(GameDataSave.SceneState sceneState)
	{
		
		// The next room is one index past the current room, so s_房间ID 2 writes rom[2], which is
		// room 3 of the same area.
		GameDataSave.currSceneData._sceneState[s_区域ID].rom[s_房间ID - 1 + 1]  = sceneState;
	}

	public static void SetNextAreaState(GameDataSave.SceneState sceneState)
	{
		// Targets room 1 (rom[0]) of area s_区域ID + 1.
		GameDataSave.currSceneData._sceneState[s_区域ID + 1].rom[0]  = sceneState;
	}

	public static GameDataSave.SceneState GetNextAreaState()
	{
		return GameDataSave.currSceneData._sceneState[s_区域ID + 1].rom[0];
	}

	public static GameDataSave.SceneState GetNextSceneState()
	{
		return GameDataSave.currSceneData._sceneState[s_区域ID].rom[s_房间ID - 1 + 1];
	}

	public GameDataSave.SceneState GetSceneState()
	{
		return GameDataSave.currSceneData._sceneState[_区域ID].rom[_房间ID - 1];
	}

	public static int GetSceneStar()
	{
		return GameDataSave.currSceneData._sceneState[s_区域ID].star[s_房间ID - 1];
	}

	public void SetSceneState(GameDataSave.SceneState sceneState)
	{
		GameDataSave.currSceneData._sceneState[_区域ID].rom[_房间ID - 1]  = sceneState;
	}

	public GameObject GetSceneGameObject()
	{
		// Loads _场景文件S from a Resources folder; Resources.Load returns null when no asset exists
		// at that path.
		return (GameObject)UnityEngine.Resources.Load(_场景文件S, typeof(GameObject));
	}

	public void ApplyToCurrntFIght()
	{
		// These values must be set before the fight scene's FightLoadCtrl.Awake, which loads
		// s_chapterResFile, and before the static accessors read these IDs.
		s_区域ID = _区域ID ;
		s_房间ID = _房间ID ;
		s_开启新区域 = _开启新区域;
		FightLoadCtrl.s_chapterResFile = _场景文件S;
	}

	//----------------
	public Transform _lineStart  ;
	public Transform _lineEnd ;
	public float _lineSize ;
	public Material _linematerial;
	public int _lineLayer ;
	//----------------
	public class AITrackLine2 : MonoBehaviour
	{
		public int sid = 0;
		public Transform start ;
		public Transform end ;
		public float size ;
		public Material material ;
		public Color color ;
		public int _layer;
		private LineRenderer _line ;
		private Vector3 _start ;
		private Vector3 _end ;

		void Start()
		{
			// Without both endpoints the component disables itself, so Update never runs and
			// OnDisable calls ClearLine.
			if (start == null || end == null)
			{
				this.enabled = false;
				return ;
			}
			_start = start.position ;
			_end   = end.position ;
			ReDrawLine ();
		}
		
		void Update ()
		{
			// _line is set only by ReDrawLine, so Update does nothing until Start has drawn once.
			if (_line != null)
			{
	
				if (start == null || end == null)
				{
					// When an endpoint is lost, the LineRenderer is removed and _line is set to
					// null, so later frames skip tracking even if the endpoint comes back.
					DestroyObject ( _line );
					
					_line = null ;
					return ;
				}
				if (start.position != _start ||
				    end.position != _end )
				{
					_start = start.position ;
					_end   = end.position ;
					ReDrawLine ();
				}
			}
		}
		void OnDisable()
		{
			ClearLine ();
		}
		private void ReDrawLine()
		{
			// Reuses a LineRenderer already on the object and adds one only if none exists.
			_line = gameObject.GetComponent<LineRenderer>();
			if (_line == null)
			{
				_line = gameObject.AddComponent<LineRenderer>();
			}
			if (_line!= null)
			{
				_line.receiveShadows = false ;
                // The sorting layer name comes from LayerManage for the _layer value.
                _line.sortingLayerName = LayerManage.CreateLayerHandle(_layer).layerName;
                _line.material = material ;
				_line.SetVertexCount (2);
				_line.SetWidth(size , size ); 
				_line.SetPosition(0 , _start);
				_line.SetPosition(1 , _end);
				_line.SetColors(color , color );
			}
		}

		public void ClearLine()
		{
			if (_line != null)
			{
				DestroyObject(_line);
				_line = null ;
			}
		}
	}
	public void OKLine()
	{
		
		// Replaces any existing AITrackLine2 with a new one set up from the _line fields, drawn in
		// opaque white; the new component's Start reads these fields.
		AITrackLine2 Debug = this.gameObject.GetComponent<AITrackLine2>();
		if (Debug != null)
		{
			DestroyObject(Debug);
		}
		Debug = this.gameObject.AddComponent<AITrackLine2>();
		Debug.start = _lineStart;
		Debug.end   = _lineEnd  ;
		Debug.size  = _lineSize ;
		Debug.material = _linematerial ;
		Debug._layer = _lineLayer;
		Debug.color = new Color( 1, 1 , 1 , 1 );
	}

    public bool okVIT () {
        return GameDataSave.currPlayerData._VIT >= 10;
    }

}
