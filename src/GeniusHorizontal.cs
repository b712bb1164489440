/*
 * Builds one row of the hero genius screen: a vertical column of genius cards whose saved
 * selection and unlock state come from a GeniusItem record. HeroGenius instantiates the row, sets
 * its camera, then calls Set, which builds the cards, fires unlock-type triggers and only then
 * runs SelectMenu's Awake through reflection. A null GeniusItem means the row is locked; Unlock or
 * UnlockNoBuy create and append the record, after which the card selection is saved in it and the
 * parent HeroGenius redraws its connecting lines. Focus and touch handlers clear or restore the
 * description panel owned by the enclosing HeroGenius.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeniusHorizontal : SelectMenu {
	public GameObject _geniusCardRes;
	public Transform _plane;
	/// <summary>
	/// Vertical spacing between stacked cards: card i sits this distance times i below _plane.
	/// </summary>
	public float _v_hight;
	public bool _unlock;
	public TextMesh _unlockCap;
	[HideInInspector]
	public MultiLineRenderer _line;
	public float _lineSize;
	public Material _lineMaterial;
	/// <summary>
	/// Sorting layer name that DrawLine applies to this row's LineRenderer.
	/// </summary>
	public string _layerName;
	public ColliderTouch _colliderTouch;
	public GameObject _购买窗口资源;
	public GameObject _未允许购买窗口资源;

	/// <summary>
	/// Index of this row among the parent's rows; Set stores it before the cards are built so each
	/// card receives it.
	/// </summary>
	int _horizontal;
	/// <summary>
	/// Saved record for this row; null means the row is locked, and its selectId indexes
	/// _geniusCards.
	/// </summary>
	GameDataSave.GeniusItem _geniusItem;

	[HideInInspector]
	public HeroGeniusData.EditorHorizontal _geniusHorizontal;
	private GeniusCard[] _geniusCards;
	private SelectMenuItem[] _items;
	public string _编号;

	/// <summary>
	/// Finds a public instance or static method of SelectMenu by name so the base Awake can be
	/// invoked explicitly; GetMethod returns null when no such public method exists, and Invoke on
	/// that null then throws.
	/// </summary>
	System.Reflection.MethodInfo GetBaseMethodInfo(string methodName){
		System.Type baseobjecttype = typeof(SelectMenu); 
		System.Reflection.MethodInfo amBaseMethodInfo = baseobjecttype.GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static); 
		return amBaseMethodInfo;
	}
	void Awake(){
		// The camera is copied only when a HeroGenius instance is already registered at the moment
		// this row wakes.
		if(_colliderTouch != null && HeroGenius.single != null){
			_colliderTouch._camera = HeroGenius.single._camera;
		}

		_line = MultiLineRenderer.Create(transform , _lineSize, _lineSize, new Color(1,1,1,1));
		_line.SetMaterial(_lineMaterial);
	}
	public HeroGenius GetHeroGenius(){
		HeroGenius heroGenius = null;
		Transform parent = transform;
		// The search starts at the parent, not this object, and climbs until a HeroGenius is
		// found; it returns null if no ancestor has one.
		while(parent.parent != null){
			parent = parent.parent;
			heroGenius = parent.GetComponent<HeroGenius>();
			if(heroGenius != null)
				break;
		}
		return heroGenius;
	}
	public void HeroGeniusSendRefurbishEvent(){
		GetHeroGenius().SendRefurbishEvent();
	}
	public void Set(int horizontal , HeroGeniusData.EditorHorizontal editorHorizontal , GameDataSave.GeniusItem geniusItem)  
	{
		// _horizontal must be assigned before CreateEditorVerticalUI runs, because each card's Set
		// receives it.
		_geniusHorizontal = editorHorizontal;
		_geniusItem = geniusItem;
		_horizontal = horizontal;
		_unlockCap.text = editorHorizontal.unlock._value.ToString();
		CreateEditorVerticalUI(editorHorizontal.verticals);

		// Each of the two unlock types checked here fires its own display trigger; any other type
		// fires neither.
		if(editorHorizontal.unlock._type == GameDataSave.UnlockType._盖瓶)
		{
			GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._解锁英雄__盖瓶显示);
		}

		if(editorHorizontal.unlock._type == GameDataSave.UnlockType._水晶)
		{
			GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._解锁英雄__水晶显示);
		}

		// SelectMenu's Awake runs here rather than in this class's Awake, so it runs after the
		// cards exist and _root has been assigned to the first card.
		GetBaseMethodInfo("Awake").Invoke(this, null);   
		// The tutorial key is a fixed prefix followed by the row index, so row 2 registers the
		// prefix plus "2".
		GetComponent<TutorialDefine>().AddTutorialDefine("饰品" + horizontal.ToString() , HeroGenius.single._camera);
	}
	void Start(){
		// A locked row has no record, so no card is preselected; otherwise the card at the saved
		// selectId becomes current without firing selection events.
		if(_geniusItem != null)
		{
			ChangeSelectNoEvent(_geniusCards[_geniusItem.selectId].GetComponent<SelectMenuItem>());
		}
	}
	///判断此横向是否解锁
	public bool isUnlock(){
		return _geniusItem != null;
	}
	///判断是否允许提升
	public bool AllowExpend(){
		// A locked row reports whether its unlock cost can be paid; an unlocked row reports
		// whether the focused card can upgrade, and false when the focused item is not a
		// GeniusCard.
		if(!isUnlock())
		{
			return _geniusHorizontal.unlock.allowUnlock();
		}

		GeniusCard geniusCard = current.GetComponent<GeniusCard>();
		if(geniusCard != null)
			return geniusCard.AllowUpgrade();

		return false;
	}
	///解锁此行
	public void Unlock(){
		// Nothing happens for an already unlocked row; the refresh steps after the purchase block
		// still run when the cost cannot be paid.
		if (!isUnlock() ) 
		{
			if(_geniusHorizontal.unlock.allowUnlock())
			{
				// The cost is deducted before the save record is created.
				_geniusHorizontal.unlock.Deduct();

				GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
				if(heroAttribute != null)
				{
					// The new record starts with the first card selected and is appended to the
					// hero's saved genius list; assigning _geniusItem is what makes isUnlock
					// return true.
					GameDataSave.GeniusItem geniusItem = new GameDataSave.GeniusItem();
					geniusItem.selectId = 0;
					geniusItem.horizontal = _horizontal;

					DataArray.Add(ref heroAttribute.geniusItem , geniusItem);
					_geniusItem = geniusItem;

					ChangeSelect(_geniusCards[_geniusItem.selectId].GetComponent<SelectMenuItem>());
					//刷新本次横向饰品的允许选择状态
					GetHeroGenius().RefurbishAllowSelect();

					UnityAI unityAI = GetComponent<UnityAI>();
					
					// Achievement slot 18 counts one more for each paid unlock.
					GameDataSave.currPlayerData._achievementes[18]._计数 ++;
					if(unityAI != null)
					{
						unityAI.Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__解锁 , null);
					}
				}
			}

			// Every card refreshes, then the focused card's description, then the parent redraws
			// lines so a newly unlocked row joins the line chain.
			List<SelectMenuItem> selectMenuItems = GetAllSelectMenuItem();
			for(int i = 0 ; i != selectMenuItems.Count ; i ++ )
			{
				GeniusCard geniusCard = selectMenuItems[i].GetComponent<GeniusCard>();
				if(geniusCard != null)
				{
					geniusCard.Refurbish();
				}
			}

			if(current != null)
			{
				current.GetComponent<GeniusCard>().RefurbishGeniusDesc();
			}

			HeroGenius heroGenius = GetHeroGenius();
			if(heroGenius != null){
				heroGenius.RefurbishLine();
			}

			// Moves the screen's row focus onto this row.
			HeroGenius.single.ChangeSelect(GetComponent<SelectMenuItem>());
		}
	}

	///解锁此行
	public void UnlockNoBuy(){
		// Same steps as Unlock, but without checking or deducting the cost, without the
		// achievement count and without moving the screen's row focus.
		if (!isUnlock() ) 
		{
			GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
			if(heroAttribute != null)
			{
				GameDataSave.GeniusItem geniusItem = new GameDataSave.GeniusItem();
				geniusItem.selectId = 0;
				geniusItem.horizontal = _horizontal;
				
				DataArray.Add(ref heroAttribute.geniusItem , geniusItem);
				_geniusItem = geniusItem;
				
				ChangeSelect(_geniusCards[_geniusItem.selectId].GetComponent<SelectMenuItem>());
				//刷新本次横向饰品的允许选择状态
				GetHeroGenius().RefurbishAllowSelect();
				
				UnityAI unityAI = GetComponent<UnityAI>();
				if(unityAI != null)
				{
					unityAI.Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__解锁 , null);
				}
			}
			
			List<SelectMenuItem> selectMenuItems = GetAllSelectMenuItem();
			for(int i = 0 ; i != selectMenuItems.Count ; i ++ )
			{
				GeniusCard geniusCard = selectMenuItems[i].GetComponent<GeniusCard>();
				if(geniusCard != null)
				{
					geniusCard.Refurbish();
				}
			}
			
			if(current != null)
			{
				current.GetComponent<GeniusCard>().RefurbishGeniusDesc();
			}
			
			HeroGenius heroGenius = GetHeroGenius();
			if(heroGenius != null){
				heroGenius.RefurbishLine();
			}
		}
	}

	/// <summary>
	/// 创建这一行编辑器
	/// </summary>
	/// <param name="geniusVertical">数据列表</param>
	private void CreateEditorVerticalUI(HeroGeniusData.EditorVertical[] geniusVertical){
		// Cards are stacked downward from _plane: with _v_hight 1.5, card 2 is placed 3 units
		// below it. The first card becomes _root when none is set, and consecutive cards are
		// linked through _up and _down so vertical input moves along the column.
		SelectMenuItem lastSelectMenuItem = null;
		float offsetposY = 0;
		_geniusCards = new GeniusCard[geniusVertical.Length];
		for(int i = 0 ; i != geniusVertical.Length ; i ++ )
		{
			offsetposY = _v_hight * i;

			GameObject go = Instantiate(_geniusCardRes);
			// Parenting keeps local values, then the world position is overwritten with the
			// stacked position.
			go.transform.SetParent(_plane, false);
			go.transform.position = new Vector3(_plane.transform.position.x , _plane.transform.position.y - offsetposY , _plane.transform.position.z);
			if(_root == null)
			{
				_root = go.GetComponent<SelectMenuItem>();
			}

			//关系
			SelectMenuItem selectMenuItem = go.GetComponent<SelectMenuItem>();
			selectMenuItem._up = lastSelectMenuItem;	//上
			if(lastSelectMenuItem != null){
				lastSelectMenuItem._down  = selectMenuItem;
			}
			lastSelectMenuItem = selectMenuItem;

			_geniusCards[i] = go.GetComponent<GeniusCard>();
			// Each card receives its view, this row's index, its own column index and its name and
			// description ids.
			_geniusCards[i].Set(geniusVertical[i].view, _horizontal , i , geniusVertical[i].nameLid , geniusVertical[i].descLid);

			// _camera is copied from this menu, so it must be assigned before Set, as HeroGenius
			// does.
			go.GetComponent<ColliderTouch>()._camera = _camera;
			go.GetComponent<GeniusCard>()._selectMenu = this;
		}
	}

	public void FocusLeave(){
		// Clears the shared description panel and hides its upgrade controls before notifying the
		// focused card that focus left.
		HeroGenius heroGenius = GetHeroGenius();
		if(heroGenius != null){
			heroGenius._geniusDesc._name.text = string.Empty;
			heroGenius._geniusDesc._desc.text = string.Empty;
			heroGenius._geniusDesc._lvCap.text = string.Empty;
			heroGenius._geniusDesc._upgradePlane.gameObject.SetActive(false);
		}

		if(current != null)
		{
			UnityAI unityAI = current.GetComponent<UnityAI>();
			if(unityAI != null){
				unityAI.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._选择菜单__焦点离开);
			}
		}
	}
	
	public void FocusEnterStart(){
		// Only clears the shared description panel; no card is notified.
		HeroGenius heroGenius = GetHeroGenius();
		if(heroGenius != null){
			heroGenius._geniusDesc._name.text = string.Empty;
			heroGenius._geniusDesc._desc.text = string.Empty;
			heroGenius._geniusDesc._lvCap.text = string.Empty;
			heroGenius._geniusDesc._upgradePlane.gameObject.SetActive(false);
		}
	}

	public void FocusEnter(){
		// Restores the saved card as current without events, then notifies it of focus entry; a
		// locked row keeps whatever item is current.
		if(_geniusCards != null && _geniusItem != null)
			ChangeSelectNoEvent(_geniusCards[_geniusItem.selectId].GetComponent<SelectMenuItem>());
		
		if(current != null)
		{
			UnityAI unityAI = current.GetComponent<UnityAI>();
			if(unityAI != null){
				unityAI.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._选择菜单__焦点进入);
			}
		}
	}
	//选择
	public void SelectGenius(){
		// Saves the focused card's column as this row's selection only for an unlocked row, then
		// redraws lines so they end on the new card.
		GeniusCard geniusCard = current.GetComponent<GeniusCard>();
		if(geniusCard != null && _geniusItem != null){
			_geniusItem.selectId = geniusCard.vertical;
			//刷新线条
			GetHeroGenius().RefurbishLine();
		}
	}
	//获得GeniusCard
	public GeniusCard[] GetGeniusCards(){
		return _geniusCards;
	}
	public GeniusCard GetSelectedGeniusCard(){
		// Returns null for a locked row or a selectId past the card count; DrawLine skips any pair
		// where this is null.
		if(_geniusItem != null && _geniusItem.selectId < _geniusCards.Length){
			return _geniusCards[_geniusItem.selectId];
		}
		return null;
	}
	/// 提升当前选中的
	public bool UpgradeCurrenGeniusCard(){
		// Returns false when the focused item is not a GeniusCard.
		GeniusCard geniusCard = current.GetComponent<GeniusCard>();
		if(geniusCard != null)
			return geniusCard.Upgrade();
		
		return false;
	}

	/// 判断当前是否已经升到顶
	/// @return true:已到顶 false:还能继续升
	public bool IsMaxLevelCurrenGeniusCard(){
		// A focused item that is not a GeniusCard counts as already at the top level.
		GeniusCard geniusCard = current.GetComponent<GeniusCard>();
		if(geniusCard != null)
			return geniusCard.IsMaxLevel2();

		return true;
	}

	public void SendUpgradeEventToGeniusCard(){
		if(current != null)
		{
			UnityAI unityAI = current.GetComponent<UnityAI>();
			if(unityAI != null){
				unityAI.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__天赋升级);
			}
		}
	}

	public void SendUnlockEventToGeniusCard(){
		if(current != null)
		{
			UnityAI unityAI = current.GetComponent<UnityAI>();
			if(unityAI != null){
				unityAI.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__解锁);
			}
		}
	}

	public void Touch(){
		// A row blocked by HeroGenius.RefurbishAllowSelect only fires the not-allowed trigger;
		// otherwise an unlocked row takes screen focus and a locked row fires the input trigger on
		// its own UnityAI.
		if(false == GetComponent<SelectMenuItem>()._禁止选择) {
			if(isUnlock()){
				HeroGenius.single.ChangeSelect(GetComponent<SelectMenuItem>());
			}
			
			if(!isUnlock())
			{
				GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._输入__A_Up);
			}
		}else{
			GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__不允许操作);
		}
	}

	public void 购买窗口资源(){
		// Instantiates the window and hands it this row's menu item, this row and this row's
		// UnityAI.
		GameObject go = Instantiate(_购买窗口资源);
		UnlockGenius uu = go.GetComponent<UnlockGenius>();
		uu._selectMenuItem = GetComponent<SelectMenuItem>();
		uu._geniusHorizontal = this;
		uu._eventAI = GetComponent<UnityAI>();
	}

	public void 未允许购买窗口资源(){
		// This window only receives a reference to the row.
		GameObject go = Instantiate(_未允许购买窗口资源);
		UnlockGenius uu = go.GetComponent<UnlockGenius>();
		uu._geniusHorizontal = this;
	}

	public void SendAlowInputEventToAllCard(){
		// Nothing happens before Set has built the cards.
		if(_geniusCards == null)
			return;

		for(int i = 0 ; i != _geniusCards.Length ; i ++)
		{
			_geniusCards[i].gameObject.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._事件触发__允许操作);
		}
	}
}
