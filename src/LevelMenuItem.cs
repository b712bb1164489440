/*
 * Menu node on the level map. It draws a hidden line from its spot to the nearest point on its
 * preview sprite, and shows or hides that preview together with the FightLevelItem on the same
 * object. OnFocus and LostFocus only set a flag. UpdateFocus runs in Start and every Update,
 * compares the flag with the last value seen, and fires the enter or leave trigger once per
 * change.
 */
using UnityEngine;
using static GameEnum;
using static ThreadDefine;
public class LevelMenuItem : MonoBehaviour {
	public SpriteRenderer _view; //視圖目標
	public SpriteRenderer _spot; //視圖中心位置
	public Transform _spotPos; //視圖中心位置轉換
	public Transform _enterFightCameraPos; //進入場景鏡頭位置
	public Transform _focusPos; //焦距位置
	public Color _viewLineColor;
	public float _viewLineSize;
	public Color _frameLineColor;
	public float _frameLineSize;
	public LevelMenuItem _selectUp; //上移
	public LevelMenuItem _selectDown; //下移
	public LevelMenuItem _selectLeft; //左移
	public LevelMenuItem _selectRight; //右移
	[HideInInspector] public MultiLineRenderer _viewLine;
	[HideInInspector] public Material _frameLineMaterial;
	private UnityAI _unityAI;
	/// <summary>
	/// isFocus is 1 when focused and 0 otherwise. lastIsFocus starts at -1, so the first
	/// UpdateFocus always fires, giving the leave trigger unless OnFocus ran first.
	/// </summary>
	private int isFocus;
	private int lastIsFocus = -1;
	void Awake(){
		_unityAI =  GetComponent<UnityAI>();
		createSceneInfoLine();
	}
	void Start () {
		UpdateFocus();
	}
	private void createSceneInfoLine(){
		_viewLine = MultiLineRenderer.Create(transform,_viewLineSize,_viewLineSize,_viewLineColor);
		_viewLine.SetMaterial(_frameLineMaterial);
		
		// Candidates are the four corners pulled 0.2 inward and the four edge midpoints, all at
		// the sprite's minimum z. Each test keeps the nearer point, and ties keep the earlier one.
		// Example: bounds (0,0)-(4,2) with the spot at (5,1) pick the midpoint (4,1) at distance 1
		// over the corner (3.8,1.8) at about 1.44.
		float space = 0.2f;
		Vector3 i1 = new Vector3(_view.bounds.min.x + space , _view.bounds.min.y + space, _view.bounds.min.z);
		Vector3 i2 = new Vector3(_view.bounds.min.x + space, _view.bounds.max.y - space, _view.bounds.min.z);
		Vector3 i3 = new Vector3(_view.bounds.max.x - space, _view.bounds.max.y - space, _view.bounds.min.z);
		Vector3 i4 = new Vector3(_view.bounds.max.x - space, _view.bounds.min.y + space, _view.bounds.min.z);
		Vector3 i5 = new Vector3(_view.bounds.min.x , _view.bounds.min.y + _view.bounds.size.y/2, _view.bounds.min.z);
		Vector3 i6 = new Vector3(_view.bounds.min.x + _view.bounds.size.x/2 , _view.bounds.max.y, _view.bounds.min.z);
		Vector3 i7 = new Vector3(_view.bounds.max.x , _view.bounds.max.y - _view.bounds.size.y/2, _view.bounds.min.z);
		Vector3 i8 = new Vector3(_view.bounds.max.x - _view.bounds.size.x/2, _view.bounds.min.y, _view.bounds.min.z);
		Vector3 target = i1;
		if(Vector3.Distance(_spotPos.position,target) > Vector3.Distance(_spotPos.position, i2)){
			target = i2;
		}
		if(Vector3.Distance(_spotPos.position,target) > Vector3.Distance(_spotPos.position, i3)){
			target = i3;
		}
		if(Vector3.Distance(_spotPos.position,target) > Vector3.Distance(_spotPos.position, i4)){
			target = i4;
		}
		if(Vector3.Distance(_spotPos.position,target) > Vector3.Distance(_spotPos.position, i5)){
			target = i5;
		}
		if(Vector3.Distance(_spotPos.position,target) > Vector3.Distance(_spotPos.position, i6)){
			target = i6;
		}
		if(Vector3.Distance(_spotPos.position,target) > Vector3.Distance(_spotPos.position, i7)){
			target = i7;
		}
		if(Vector3.Distance(_spotPos.position,target) > Vector3.Distance(_spotPos.position, i8)){
			target = i8;
		}
 	 	_viewLine.AddLine(_spotPos.position,target);
		// Only ShowViewInfo(true) turns this line on.
		_viewLine.gameObject.SetActive(false);
	}
	public void OnFocus(){ //取得焦點
		isFocus = 1;
	}
	public void LostFocus(){ //失去焦點
		isFocus = 0;
	}
	private void OnFocusChange(){
		if(_unityAI != null){
			_unityAI.Trigger(TriggerSource.UI,TriggerSelect._选择菜单__焦点进入,null);
		}
	}
	private void LostFocusChange(){
		if(_unityAI != null){
			_unityAI.Trigger(TriggerSource.UI,TriggerSelect._选择菜单__焦点离开,null);
		}
	}
	public void ShowViewInfo(bool b){ //顯示或隱藏該項目的原始縮略圖
		if(b == true){
			_viewLine.gameObject.SetActive(true);
			_view.gameObject.SetActive(true);
		}else{
			_viewLine.gameObject.SetActive(false);
			_view.gameObject.SetActive(false);
		}
		// Needs a FightLevelItem on the same object so its preview trigger follows the sprite.
		FightLevelItem fli = GetComponent<FightLevelItem>();
		fli.ShowViewInfo(b);
	}
	void Update () {
		UpdateFocus();
	}
	private void UpdateFocus(){
		// If LostFocus and OnFocus both run before this check, the flag ends where it began and no
		// trigger fires.
		if(lastIsFocus != isFocus){
			lastIsFocus = isFocus;
			if(isFocus == 0){
				LostFocusChange();
			}else{
				OnFocusChange();
			}
		}
	}
}
