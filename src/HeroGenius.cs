/*
 * Builds and runs the hero genius screen: a horizontal series of GeniusHorizontal rows created
 * from the current hero's genius data, reachable through the static single reference set in Awake.
 * Awake builds the rows and then runs SelectMenu's Awake by reflection; Start restores the last
 * focused row and performs the first refreshes. Unlocking proceeds left to right: a row is
 * selectable only when it or its left neighbour is unlocked, and lines join the selected cards of
 * consecutive unlocked rows. The shared description panel shows card details or an unlock hint
 * depending on the focused row.
 */
using UnityEngine;

public class HeroGenius : SelectMenu {

	public GameObject _verticalRes;
	public Transform _plane;

	/// <summary>
	/// Localized string id shown when the focused locked row's unlock cost can be paid; the next
	/// field is shown when it cannot.
	/// </summary>
	public int _足够瓶盖解锁提示LID;
	public int _不足瓶盖解锁提示LID;
	public float _h_width;

	public Transform _升级面板;
	public GeniusDescription _geniusDesc;

	/// <summary>
	/// Starts empty so the loops and Length checks still work when no hero or genius data exists.
	/// </summary>
	private GeniusHorizontal[] _geniusHorizontals = new GeniusHorizontal[0];
	
	private static HeroGenius s_HeroGenius;
	/// <summary>
	/// Set in Awake; the last instance to wake is the one returned.
	/// </summary>
	public static HeroGenius single{get{return s_HeroGenius;}}

	System.Reflection.MethodInfo GetBaseMethodInfo(string methodName){
		System.Type baseobjecttype = typeof(SelectMenu); 
		System.Reflection.MethodInfo amBaseMethodInfo = baseobjecttype.GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static); 
		return amBaseMethodInfo;
	}
	void Awake () {

		// Assigned first so rows created below can reach this instance through single while they
		// wake and run Set.
		s_HeroGenius = this;

		GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
		// heroAttribute.sid is read only when a hero record exists.
		HeroGeniusData.EditorHeroGenius editorHeroGenius = heroAttribute != null ? HeroGeniusData.GetHeroGeniusForHeroNameSid(heroAttribute.sid) : null;
		// Rows are built only for a hero record with genius data; otherwise the array stays empty.
		if(heroAttribute != null && editorHeroGenius != null)
		{
			CreateHeroGeniusUI(editorHeroGenius);
		}

		GetBaseMethodInfo("Awake").Invoke(this, null);   
	}
	void Start () {
		GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
		// Row 0 becomes the root, and the row at the saved _lastGeniusItem index becomes current
		// without events, so that index must lie within the row count.
		if(heroAttribute!=null && _geniusHorizontals.Length > 0)
		{
			_root = _geniusHorizontals[0].GetComponent<SelectMenuItem>();
			ChangeSelectNoEvent(_geniusHorizontals[heroAttribute._lastGeniusItem].GetComponent<SelectMenuItem>());
		}

		RefurbishAllowSelect();	//首次刷新可选择
		RefurbishLine();

		RefreshSelect();
		SendRefurbishEvent();
	}
	void Update () {
		// The upgrade panel stays hidden until the first row is unlocked, then is shown; nothing
		// here hides it again.
		if(_升级面板.gameObject.activeSelf == false)
		{
			if(_geniusHorizontals.Length > 0 && _geniusHorizontals[0].isUnlock())
			{
				_升级面板.gameObject.SetActive(true);
			}
		}
	}

	///刷新最后的选择
	public void LastRefreshSelect(){
		// Unlocked rows refresh their selection; locked rows clear the card text and show the
		// affordable or unaffordable unlock hint.
		if(IsCurrentUnlock()){
			RefreshSelect();
		}else{
			//当前项没有解锁
			_geniusDesc._name.text = string.Empty;
			_geniusDesc._desc.text = string.Empty;
			_geniusDesc._lvCap.text = string.Empty;

			if(IsCurrentAllowExpend())
			{
				_geniusDesc._talk.text = LocalString.GetStringForID(_足够瓶盖解锁提示LID);
			}else{
				_geniusDesc._talk.text = LocalString.GetStringForID(_不足瓶盖解锁提示LID);
			}
		}
	}

	///向UI组发送刷新的消息
	public void SendRefurbishEvent(){
		UnityAI unityAI = GetComponent<UnityAI>();
		if(unityAI != null){
			unityAI.Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._选择菜单__刷新);
		}
	}

	///判断当前选中的装备是否已解锁
	public bool IsCurrentUnlock(){
		// False when the focused item is not a GeniusHorizontal.
		GeniusHorizontal geniusHorizontal = current.GetComponent<GeniusHorizontal>();
		if(geniusHorizontal != null){
			return geniusHorizontal.isUnlock();
		}
		return false;
	}

	/// 提升当前选中的装备
	public bool UpgradeCurrenGeniusCard(){
		// Locked rows and non-row items report false without asking any card.
		GeniusHorizontal geniusHorizontal = current.GetComponent<GeniusHorizontal>();
		if(geniusHorizontal == null || geniusHorizontal.isUnlock() == false)
			return false;

		return geniusHorizontal.UpgradeCurrenGeniusCard();
	}

	/// 判断当前是否已经升到顶
	/// @return true:已到顶 false:还能继续升
	public bool IsMaxLevelCurrenGeniusCard(){
		// Locked rows and non-row items count as already maxed.
		GeniusHorizontal geniusHorizontal = current.GetComponent<GeniusHorizontal>();
		if(geniusHorizontal == null || geniusHorizontal.isUnlock() == false)
			return true;
		
		return geniusHorizontal.IsMaxLevelCurrenGeniusCard();
	}

	///判断当前是否允许提升
	///@return true:允许 false:不允许
	public bool IsCurrentAllowExpend(){
		GeniusHorizontal geniusHorizontal = current.GetComponent<GeniusHorizontal>();
		if(geniusHorizontal != null){
			return geniusHorizontal.AllowExpend();
		}
		return false;
	}

	///设置显示为样式1
	public void SetStyle1(){
		// Broadcasts the first sequence trigger to every row's UnityAI; SetStyle2 does the same
		// with the second.
		for(int i = 0 ; i != _geniusHorizontals.Length ; i ++ )
		{
			UnityAI unityAI = _geniusHorizontals[i].GetComponent<UnityAI>();
			if(unityAI != null){
				unityAI.Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件顺序__1);
			}
		}
	}

	///设置显示为样式2
	public void SetStyle2(){
		for(int i = 0 ; i != _geniusHorizontals.Length ; i ++ )
		{
			UnityAI unityAI = _geniusHorizontals[i].GetComponent<UnityAI>();
			if(unityAI != null){
				unityAI.Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件顺序__2);
			}
		}
	}

	void CreateHeroGeniusUI(HeroGeniusData.EditorHeroGenius editorHeroGenius){
		SelectMenuItem lastSelectMenuItem = null;
		float offsetposX = 0;
		
		// heroAttribute is non-null here because Awake calls this only after checking it.
		GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
		_geniusHorizontals = new GeniusHorizontal[editorHeroGenius.horizontals.Length];
		for(int i = 0 ; i != editorHeroGenius.horizontals.Length ; i ++ )
		{
			// Rows go rightward by _h_width per index, e.g. _h_width 4 puts row 3 twelve units
			// right of _plane; each object is named by its index.
			offsetposX = _h_width * i ;
			GameObject go = Instantiate(_verticalRes);
			go.name = i.ToString();

			go.transform.SetParent(_plane, true);
			go.transform.position = new Vector3(_plane.transform.position.x + offsetposX , _plane.transform.position.y , _plane.transform.position.z);
			if(this._root == null)
			{
				this._root = go.GetComponent<SelectMenuItem>();
			}

			GeniusHorizontal geniusHorizontal = go.GetComponent<GeniusHorizontal>();

			if(geniusHorizontal != null)
			{
				// The camera and touch parameter are set before Set, since Set passes _camera on
				// to every card.
				geniusHorizontal._camera = _camera;
				geniusHorizontal._colliderTouch._trggerParm1 = i;	//给自动触发器 传入横向ID
				// GetGeniusItem supplies the saved record for index i; when it gives none, the row
				// stays locked.
				geniusHorizontal.Set(i , editorHeroGenius.horizontals[i] , heroAttribute.GetGeniusItem(i));
			}
			_geniusHorizontals[i] = geniusHorizontal;

			//关系
			SelectMenuItem selectMenuItem = go.GetComponent<SelectMenuItem>();
			// Rows are linked left and right so horizontal input moves between neighbours.
			selectMenuItem._left = lastSelectMenuItem;	//左
			if(lastSelectMenuItem != null){
				lastSelectMenuItem._right  = selectMenuItem;
			}
			lastSelectMenuItem = selectMenuItem;
		}
	}

	///刷新横向选择上一次选择的Vertical
	public void RefreshHorizontalSelect(){
		// Saves the focused row's index as the hero's last row, then, if that row is locked,
		// clears the panel, hides the upgrade controls and shows the unlock hint.
		if(current != null){
			GeniusHorizontal geniusHorizontal = current.GetComponent<GeniusHorizontal>();
			for(int i = 0 ; i < _geniusHorizontals.Length ; i ++ ){
				if(_geniusHorizontals[i].Equals(geniusHorizontal)){
					GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
					if(heroAttribute != null)
					{
						heroAttribute._lastGeniusItem = i;
					}
				}
			}

			if(geniusHorizontal.isUnlock() == false)
			{
				//当前项没有解锁
				_geniusDesc._name.text = string.Empty;
				_geniusDesc._desc.text = string.Empty;
				_geniusDesc._lvCap.text = string.Empty;
				_geniusDesc._upgradePlane.gameObject.SetActive(false);
				if(IsCurrentAllowExpend())
				{
					_geniusDesc._talk.text = LocalString.GetStringForID(_足够瓶盖解锁提示LID);
				}else{
					_geniusDesc._talk.text = LocalString.GetStringForID(_不足瓶盖解锁提示LID);
				}
			}
		}
	}
	
	///刷新允许选择
	public void RefurbishAllowSelect(){
		//禁止全部可以选择
		for(int i = 1 ; i < _geniusHorizontals.Length ; i ++){
			// Row 0 is never blocked here. Each later row is blocked, then reopened when it or its
			// left neighbour is unlocked: with only row 0 unlocked, row 1 opens and row 2 stays
			// blocked.
			_geniusHorizontals[i].GetComponent<SelectMenuItem>()._禁止选择 = true;
		}
		
		//判断检查，允许选择
		for(int i = 1 ; i < _geniusHorizontals.Length ; i ++){
			if(_geniusHorizontals[i - 1].isUnlock() || _geniusHorizontals[i].isUnlock()){
				_geniusHorizontals[i].GetComponent<SelectMenuItem>()._禁止选择 = false;
			}
		}
	}
	
	public void RefurbishLine(){
		// Every row's line is cleared, then each unlocked row is joined to the next unlocked row,
		// skipping locked ones: unlocked rows 0, 2 and 3 give segments 0 to 2 and 2 to 3.
		for(int i = 0 ; i != _geniusHorizontals.Length ; i ++){
			if(_geniusHorizontals[i]._line != null)
			{
				_geniusHorizontals[i]._line.Clear();
			}
		}
		
		GeniusHorizontal startHero = null;
		int i2 = 0;
		for(; i2 < _geniusHorizontals.Length ; i2 ++){
			if(_geniusHorizontals[i2].isUnlock()){
				startHero = _geniusHorizontals[i2];
				// The index moves past the first unlocked row before breaking, so the second loop
				// starts at the row after it.
				i2 ++;
				break;
			}
		}
		if(startHero == null){
			return;
		}
		
		for(; i2 < _geniusHorizontals.Length ; i2 ++){
			if(_geniusHorizontals[i2].isUnlock()){
				GeniusHorizontal newHero = _geniusHorizontals[i2];
				DrawLine(startHero , newHero);
				startHero = newHero;
			}
		}
	}
	
	void DrawLine(GeniusHorizontal start , GeniusHorizontal end){
		GeniusCard startGeniusCard = start.GetSelectedGeniusCard();
		if(startGeniusCard == null){
			return;
		}
		
		GeniusCard endGeniusCard = end.GetSelectedGeniusCard();
		if(endGeniusCard == null){
			return;
		}
		
		BoxCollider boxStart = startGeniusCard.GetComponent<BoxCollider>();
		BoxCollider boxEnd = endGeniusCard.GetComponent<BoxCollider>();
		// min.y plus half the height is the card box's vertical centre; the segment runs from the
		// start card's right edge to the end card's left edge and is stored on the start row's
		// renderer.
		float offsetPosStart = boxStart.bounds.min.y + boxStart.bounds.size.y / 2;
		float offsetPosEnd = boxEnd.bounds.min.y + boxEnd.bounds.size.y / 2;
		start._line.AddLine(new Vector3(boxStart.bounds.max.x ,offsetPosStart ,startGeniusCard.transform.position.z ) , new Vector3(boxEnd.bounds.min.x , offsetPosEnd , endGeniusCard.transform.position.z));
		LineRenderer lineRender = start._line.GetComponent<LineRenderer>();
		if(lineRender != null){
			lineRender.sortingLayerName = start._layerName;
		}
	}

	public void Close(){
		// Recalculates the shown hero's attack and max HP for the saved hero sid when a hero is
		// present, then always calls HeroInfoPlane.single._升级.
		if(HeroSelect.single != null && HeroSelect.single.currentHero != null){
			HeroSelect.single.currentHero.CalculateAttack(GameDataSave.currPlayerData._heroSid);
			HeroSelect.single.currentHero.CalculateMaxHP(GameDataSave.currPlayerData._heroSid);
		}
		HeroInfoPlane.single._升级();
	}
}
