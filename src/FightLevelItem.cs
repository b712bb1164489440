/*
 * Map node that draws lines from its own spot to each linked node that is not closed. It also
 * sends preview show, hide and reset requests to a UnityAI on the same object as UI triggers.
 * Awake creates the line renderer, so UpdateLine, Clear and Rest depend on Awake having run, and
 * Start draws the first set of lines. This object and each linked one need a LevelMenuItem, whose
 * _spotPos gives the line ends.
 */
using UnityEngine;
using static GameEnum;
using DataCenter;
using static ThreadDefine;

public class FightLevelItem : MonoBehaviour {
	private const bool closeSavePs = true;
	
	private string _nodeFile = string.Empty; //場景編號
	[HideInInspector]public MapNodeSceneCtrl _nodeSceneCtrl;
	[HideInInspector]public NodeTaskState _taskState; //節點任務狀態
	[HideInInspector]public GameObject _nodePrefab; //節點模型
	public bool _isBoss;
	public bool _checkpoint; //是否是關卡
	public int[] _openNodeScene; //開啟節點場景編號
	public int _levelScene; //關卡場景編號
	public int _nodeScene; //節點場景編號
	public FightLevelItem[] _newOpenSceneLink;
	[HideInInspector]public MultiLineRenderer _nodeLine;
	public Material _nodeLineMaterial;
	public Color _nodeLineColor;
	public float _nodeLineSize = 2.0f;
	public string nodeFile{ //取得節點文件屬性
		get{
			return _nodeFile;
		}
		set{
			_nodeFile = value;
		}
	}

	void Awake(){
		_nodeLine = MultiLineRenderer.Create(transform,_nodeLineSize,_nodeLineSize,_nodeLineColor);
		_nodeLine.SetMaterial(_nodeLineMaterial);
	}
	void Start () {
		UpdateLine();
	}
	public void UpdateLine(){
		// Clearing first lets callers redraw after a state change without stacking duplicate
		// lines. Null links and closed links are skipped.
		_nodeLine.Clear();
		for(int i=0;i!=_newOpenSceneLink.Length;++i){
			if(_newOpenSceneLink[i] != null && _newOpenSceneLink[i]._taskState != NodeTaskState.close){
				LevelMenuItem lmi = GetComponent<LevelMenuItem>();
				LevelMenuItem openSceneLmi = _newOpenSceneLink[i].GetComponent<LevelMenuItem>();
				FightLevelItem openScene = (openSceneLmi.GetComponent<FightLevelItem>());
				if(openScene._taskState != NodeTaskState.close){
					_nodeLine.AddLine(lmi._spotPos.transform.position,openSceneLmi._spotPos.transform.position);
				}
			}
		}
	}
	void Update () {
	}
	public void Rest(){ //節點狀態初始化
		UnityAI unityAI = GetComponent<UnityAI>();
		if(unityAI != null){
			// The reset trigger fires before the preview is hidden and the lines are redrawn.
			unityAI.Trigger(TriggerSource.UI,TriggerSelect._地图节点事件__初始化,null);
		}
		ShowViewInfo(false);
		UpdateLine();
	}
	public void Clear(){ //清除(離開場景前調用)
		ShowViewInfo(false);
		// Leaves the renderer in place, so a later UpdateLine can draw again.
		_nodeLine.Clear();
	}
	public void ShowViewInfo(bool b){ //顯示或隱藏原始縮略圖
		UnityAI unityAI = GetComponent<UnityAI>();
		if(unityAI != null){
			if(b == true){
				unityAI.Trigger(TriggerSource.UI,TriggerSelect._地图节点事件__显示预览信息,null);
			}else{
				unityAI.Trigger(TriggerSource.UI,TriggerSelect._地图节点事件__隐藏预览信息,null);
			}
		}
	}
}
