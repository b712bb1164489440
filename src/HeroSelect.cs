/*
 * Runs the hero select screen: a row of slot items shows a scrolling window over all hero defines,
 * and a preview hero of the focused define stands at _heroPos. Awake builds one HeroDataInfo per
 * define and gathers stored cap, Start sets the lock visuals and restores the saved choice through
 * SelectTo, and Left/Right input moves the focus. Focus is the pair _itemsIndex, the slot, and
 * _roleLeftIndex, the define shown in slot 0; their sum, currentIndex, indexes both heroDefines
 * and _roleDataInfos. Each move ends in UpdateSelectInfo, which remounts the row, rebuilds the
 * preview and writes the chosen sid back to the player data.
 */
using System;
using UnityEngine;

	public class HeroSelect : MonoBehaviourInput
	{
		[Serializable]
		public class HeroData
		{
			public string name;

			public Sprite icon;
		}

		/// <summary>
		/// Ties one hero define to its row visual and its saved attribute; a null attribute is what
		/// unlock() reports as locked.
		/// </summary>
		public class HeroDataInfo
		{
			private HeroSelectBottle _roleBottle;

			private int _sid;

			private PlayerHeroData.HeroDefine _heroDefine;

			private GameDataSave.HeroAttribute _heroAttribute;

			public int sid
			{
				get
				{
					return this._sid;
				}
				set
				{
					this._sid = value;
				}
			}

			public PlayerHeroData.HeroDefine heroDefine
			{
				get
				{
					return this._heroDefine;
				}
				set
				{
					this._heroDefine = value;
				}
			}

			public bool unlock()
			{
				return this._heroAttribute != null;
			}

			public GameDataSave.HeroAttribute heroAttribute
			{
				get
				{
					return this._heroAttribute;
				}
				set
				{
					this._heroAttribute = value;
				}
			}

			/// <summary>
			/// The new visual is parked at x -10000 until a slot mounts it.
			/// </summary>
			public void SetRoleBottle(HeroSelectBottle roleBottle)
			{
				this._roleBottle = roleBottle;
				if (this._roleBottle != null)
				{
					this._roleBottle.transform.position = new Vector3(-10000f, 0f, 0f);
				}
			}

			public void SetSprite(Sprite icon)
			{
				if (this._roleBottle != null)
				{
					this._roleBottle._roleIcon.sprite = icon;
				}
			}

			/// <summary>
			/// Detaching first makes the local position a world position, so the visual is parked
			/// at x -10000.
			/// </summary>
			public void UnMount()
			{
				if (this._roleBottle != null)
				{
					this._roleBottle.transform.SetParent(null);
					this._roleBottle.transform.localPosition = new Vector3(-10000f, 0f, 0f);
				}
			}

			public void SetLevel(int level)
			{
				if (this._roleBottle != null)
				{
					this._roleBottle._level.text = level.ToString();
				}
			}

			/// <summary>
			/// Returns the visual's UnityAI, adding one on first use, or null when there is no
			/// visual.
			/// </summary>
			public UnityAI GetUnityAI()
			{
				if (this._roleBottle != null)
				{
					UnityAI unityAI = this._roleBottle.GetComponent<UnityAI>();
					if (unityAI != null)
					{
						return unityAI;
					}
					return this._roleBottle.gameObject.AddComponent<UnityAI>();
				}
				return null;
			}

			public void Mount(Transform parent)
			{
				if (this._roleBottle != null)
				{
					this._roleBottle.transform.SetParent(parent);
					this._roleBottle.transform.localPosition = new Vector3(0f, 0f, 0f);
				}
			}
		}

		private const float _waitTime = 0.15f;

		public GameObject _focus;

		public GameObject _heroItemRes;

		public GameObject _heroPos;

		public HeroSelectItem[] _heroShowItems;

		/// <summary>
		/// Slot index at which Left also scrolls the row back; scrolling stops once _roleLeftIndex
		/// is at or below this value.
		/// </summary>
		public int _leftMoveItemsIndex;

		/// <summary>
		/// Slot index at which Right also scrolls the row on, until _roleLeftIndex plus this value
		/// reaches the last define index.
		/// </summary>
		public int _rightMoveItemsIndex;

		private UnityAI _currentHero;

		[SerializeField]
		private HeroInfoEquip _heroInfoEquip;

		[SerializeField]
		private HeroInfoColor _HeroInfoColor;

		private static HeroSelect s_heroSelect;

		private HeroSelect.HeroDataInfo[] _roleDataInfos;

		/// <summary>
		/// Focused slot in _heroShowItems; together with _roleLeftIndex it gives currentIndex.
		/// </summary>
		private int _itemsIndex;

		private int _roleLeftIndex;

		/// <summary>
		/// Define index that last got the focus trigger in FoucsEvent; -1 until that first runs.
		/// </summary>
		private int _lastIndex = -1;

		public UnityAI currentHero
		{
			get
			{
				return this._currentHero;
			}
		}

		public static HeroSelect single
		{
			get
			{
				return HeroSelect.s_heroSelect;
			}
		}

		/// <summary>
		/// Linear search by sid; returns null when no define hashes to it.
		/// </summary>
		public HeroSelect.HeroDataInfo GetHeroDataInfo(int sid)
		{
			for (int i = 0; i != this._roleDataInfos.Length; i++)
			{
				if (this._roleDataInfos[i].sid == sid)
				{
					return this._roleDataInfos[i];
				}
			}
			return null;
		}

		private void Awake()
		{
			// Reorders the slots to follow heroDefines: for each define, the first slot with the
			// same _heroName goes into the next free entry. Slots that match no define are
			// dropped, and the array keeps its old length, so its tail stays null when fewer
			// match.
			HeroSelectItem[] array = new HeroSelectItem[this._heroShowItems.Length];
			int itemCount = 0;
			for (int i = 0; i != PlayerHeroData.single.heroDefines.Length; i++)
			{
				for (int j = 0; j != this._heroShowItems.Length; j++)
				{
					if (this._heroShowItems[j]._heroName.Equals(PlayerHeroData.single.heroDefines[i].name))
					{
						array[itemCount++] = this._heroShowItems[j];
						break;
					}
				}
			}
			this._heroShowItems = array;
			HeroSelect.s_heroSelect = this;
			GameDataSave.Rest();
			GameRuntime.Instance.startTime = Time.realtimeSinceStartup;
			this._roleDataInfos = new HeroSelect.HeroDataInfo[PlayerHeroData.single.heroDefines.Length];
			int storedCap = 0;
			for (int k = 0; k != PlayerHeroData.single.heroDefines.Length; k++)
			{
				PlayerHeroData.HeroDefine heroDefine = PlayerHeroData.single.heroDefines[k];
				this._roleDataInfos[k] = new HeroSelect.HeroDataInfo();
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this._heroItemRes);
				this._roleDataInfos[k].SetRoleBottle(gameObject.GetComponent<HeroSelectBottle>());
				this._roleDataInfos[k].SetSprite(heroDefine.icon);
				// The sid is the Animator string hash of the define's name, the same hash
				// SelectForHeroName uses.
				this._roleDataInfos[k].sid = Animator.StringToHash(heroDefine.name);
				this._roleDataInfos[k].heroDefine = heroDefine;
				this._roleDataInfos[k].heroAttribute = GameDataSave.currPlayerData.GetHeroAttributeForSid(this._roleDataInfos[k].sid);
				GameDataSave.SaveSlot sceneDataforHeroSid = GameDataSave.GetSceneDataforHeroSid(this._roleDataInfos[k].sid);
				// Cap stored in each hero's scene save slot moves into the shared currCap: the
				// slot is zeroed and saved, and the total is added once after the loop. Example:
				// slots holding 3 and 5 add 8.
				if (sceneDataforHeroSid != null && sceneDataforHeroSid._cap != 0)
				{
					storedCap += sceneDataforHeroSid._cap;
					sceneDataforHeroSid._cap = 0;
					sceneDataforHeroSid.Save();
				}
			}
			GameDataSave.currCap += storedCap;
		}

		private void Start()
		{
			// Unlocked roles get one trigger and locked roles another, with level 0 shown; all are
			// then parked off-screen before the row is built.
			for (int i = 0; i != PlayerHeroData.single.heroDefines.Length; i++)
			{
				if (this._roleDataInfos[i].unlock())
				{
					this._roleDataInfos[i].GetUnityAI().Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._英雄选择__已解锁, null);
				}
				else
				{
					this._roleDataInfos[i].GetUnityAI().Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._英雄选择__未解锁, null);
					this._roleDataInfos[i].SetLevel(0);
				}
				this._roleDataInfos[i].UnMount();
			}
			// Restores the saved hero without its own refresh, since the calls that follow redraw
			// the row and fire the unlock and focus triggers.
			this.SelectTo(GameDataSave.currPlayerData._heroSid, false);
			this.UpdateSelectInfo();
			this.CurrentHeroUnlockEvent();
			this.RefreshHeroInfo();
			// Clears the scene settlement tallies and sets FightMap's default selection to -1
			// before play.
			GameRuntime.Instance.RestSceneSettlement();
			FightMap.s_defautl_select = -1;
			this.FoucsEvent();
		}

		private void Update()
		{
			// Escape saves all data and then calls the SDK's onExit.
			if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
			{
				GameDataSave.SaveAll();
				SdkApi.Single.onExit();
			}
		}

		public override void Input(InputControlService.InputCode inputCode)
		{
			bool flag = false;
			UnityAI unityAI = null;
			switch (inputCode)
			{
			case InputControlService.InputCode.Left:
				// At slot _leftMoveItemsIndex a scroll is flagged, while the slot still moves down
				// if above 0. When the row cannot scroll further back, the method returns before
				// firing the focus trigger or redrawing.
				if (this._itemsIndex == this._leftMoveItemsIndex)
				{
					flag = true;
				}
				if (this._itemsIndex > 0)
				{
					this._itemsIndex--;
				}
				if (flag)
				{
					if (this._roleLeftIndex <= this._leftMoveItemsIndex)
					{
						return;
					}
					this._roleLeftIndex--;
				}
				unityAI = base.GetComponent<UnityAI>();
				if (unityAI != null)
				{
					unityAI.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._选择菜单__焦点切换, null);
				}
				this.UpdateSelectInfo();
				this.CurrentHeroUnlockEvent();
				this.RefreshHeroInfo();
				break;
			case InputControlService.InputCode.Right:
				// Mirrors Left. Example with 5 slots, _rightMoveItemsIndex 3 and 8 defines: at
				// slot 3 with _roleLeftIndex 0 the slot becomes 4 and, since 0 + 3 < 7,
				// _roleLeftIndex becomes 1; once _roleLeftIndex + 3 reaches 7 it returns without
				// redrawing.
				if (this._itemsIndex == this._rightMoveItemsIndex)
				{
					flag = true;
				}
				if (this._itemsIndex < this._heroShowItems.Length - 1)
				{
					this._itemsIndex++;
				}
				if (flag)
				{
					if (this._roleLeftIndex + this._rightMoveItemsIndex >= this._roleDataInfos.Length - 1)
					{
						return;
					}
					this._roleLeftIndex++;
				}
				unityAI = base.GetComponent<UnityAI>();
				if (unityAI != null)
				{
					unityAI.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._选择菜单__焦点切换, null);
				}
				this.UpdateSelectInfo();
				this.CurrentHeroUnlockEvent();
				this.RefreshHeroInfo();
				break;
			}
		}

		public void CurrentHeroUnlockEvent()
		{
			// Fires one of three triggers on this object for the focused define: saved attribute
			// present, define flagged _未开放, or neither.
			PlayerHeroData.HeroDefine heroDefine = PlayerHeroData.single.heroDefines[this.currentIndex];
			if (heroDefine != null)
			{
				GameDataSave.HeroAttribute heroAttributeForSid = GameDataSave.currPlayerData.GetHeroAttributeForSid(heroDefine.sid);
				if (heroAttributeForSid != null)
				{
					UnityAI unityAI = base.GetComponent<UnityAI>();
					if (unityAI != null)
					{
						unityAI.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._英雄选择__当前角色已解锁, null);
					}
				}
				else
				{
					UnityAI unityAI2 = base.GetComponent<UnityAI>();
					if (unityAI2 != null)
					{
						if (heroDefine._未开放)
						{
							unityAI2.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._英雄选择__当前角色未开放, null);
						}
						else
						{
							unityAI2.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._英雄选择__当前角色未解锁, null);
						}
					}
				}
			}
		}

		public void SelectForHeroName(string heroName)
		{
			int heroSid = Animator.StringToHash(heroName);
			this.SelectTo(heroSid, true);
		}

		public void SelectTo(int heroSid, bool updateInfo)
		{
			// Walks from the start of the row with the same steps as Right, checking the define at
			// currentIndex after each step. Index 0 is not tested inside the loop; when the scroll
			// limit is hit, focus resets to 0 and the check below tests it.
			this._itemsIndex = 0;
			this._roleLeftIndex = 0;
			PlayerHeroData.HeroDefine heroDefine;
			for (;;)
			{
				bool flag = false;
				if (this._itemsIndex == this._rightMoveItemsIndex)
				{
					flag = true;
				}
				if (this._itemsIndex < this._heroShowItems.Length - 1)
				{
					this._itemsIndex++;
				}
				if (flag)
				{
					if (this._roleLeftIndex + this._rightMoveItemsIndex >= this._roleDataInfos.Length - 1)
					{
						this._itemsIndex = 0;
						this._roleLeftIndex = 0;
						break;
					}
					this._roleLeftIndex++;
				}
				heroDefine = PlayerHeroData.single.heroDefines[this.currentIndex];
				if (heroDefine != null && heroDefine.sid == heroSid)
				{
					break;
				}
			}
			heroDefine = PlayerHeroData.single.heroDefines[this.currentIndex];
			// The view is refreshed only when a match was found and updateInfo is true; otherwise
			// only the indexes change.
			if (heroDefine != null && heroDefine.sid == heroSid && updateInfo)
			{
				UnityAI unityAI = base.GetComponent<UnityAI>();
				if (unityAI != null)
				{
					unityAI.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._选择菜单__焦点切换, null);
				}
				this.UpdateSelectInfo();
				this.CurrentHeroUnlockEvent();
			}
		}

		private void UpdateSelectInfo()
		{
			// Every slot's role is parked first, so roles outside the new window leave the row.
			for (int i = 0; i != this._heroShowItems.Length; i++)
			{
				if (this._heroShowItems[i] != null && this._heroShowItems[i]._heroDataInfo != null)
				{
					this._heroShowItems[i]._heroDataInfo.UnMount();
				}
			}
			// Fills slots from _roleLeftIndex on, as many as remain: with 8 defines, 5 slots and
			// _roleLeftIndex 5, only 3 slots are filled.
			for (int j = 0; j < Math.Min(this._roleDataInfos.Length - this._roleLeftIndex, this._heroShowItems.Length); j++)
			{
				this._heroShowItems[j]._heroDataInfo = this._roleDataInfos[this._roleLeftIndex + j];
				this._heroShowItems[j]._heroDataInfo.Mount(this._heroShowItems[j].transform);
			}
			if (this._heroShowItems[this._itemsIndex] != null && this._heroShowItems[this._itemsIndex]._focusPos != null)
			{
				this._focus.transform.position = this._heroShowItems[this._itemsIndex]._focusPos.transform.position;
			}
			PlayerHeroData.HeroDefine heroDefine = PlayerHeroData.single.heroDefines[this.currentIndex];
			// The previous preview hero is destroyed and a new one is created for the focused
			// define.
			if (this._currentHero != null)
			{
				UnityEngine.Object.Destroy(this._currentHero.gameObject);
			}
			this._currentHero = UAiSceneRoleGenerator.CreateHero(null, heroDefine.sid);
			GameDataSave.HeroAttribute heroAttributeForSid = GameDataSave.currPlayerData.GetHeroAttributeForSid(heroDefine.sid);
			// Unlocked heroes get their saved level and a max HP of base __hp plus that level's hp
			// bonus, starting at full HP; userData entry 4 is set to 0.
			if (heroAttributeForSid != null && heroDefine != null)
			{
				this._currentHero.level = heroAttributeForSid.level;
				this._currentHero.userData[4] = (DataUnit)0;
				this._currentHero.maxHP = this._currentHero.__hp + heroDefine.GetHeroLevel(heroAttributeForSid.level).hp;
				this._currentHero.HP = this._currentHero.maxHP;
			}
			this._currentHero.transform.position = this._heroPos.transform.position;
			// Stores the focused sid in the player data, which is the hero Start restores through
			// SelectTo.
			GameDataSave.currPlayerData._heroSid = heroDefine.sid;
			UnityAI unityAI = base.GetComponent<UnityAI>();
			if (unityAI != null)
			{
				unityAI.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._事件触发__更新, null);
			}
			this.FoucsEvent();
		}

		private void FoucsEvent()
		{
			// Acts only when the focused define changed: one trigger goes to the slot showing the
			// previous define, if it is still in view, and another to the slot showing the current
			// one. Every slot's mounted role is read, so this follows UpdateSelectInfo.
			if (this._lastIndex != this.currentIndex)
			{
				PlayerHeroData.HeroDefine heroDefine = null;
				if (this._lastIndex != -1)
				{
					heroDefine = PlayerHeroData.single.heroDefines[this._lastIndex];
					for (int i = 0; i != this._heroShowItems.Length; i++)
					{
						if (this._heroShowItems[i]._heroDataInfo.heroDefine.sid == heroDefine.sid)
						{
							this._heroShowItems[i].GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._选择菜单__焦点离开, null);
							break;
						}
					}
				}
				heroDefine = PlayerHeroData.single.heroDefines[this.currentIndex];
				for (int j = 0; j != this._heroShowItems.Length; j++)
				{
					if (this._heroShowItems[j]._heroDataInfo.heroDefine.sid == heroDefine.sid)
					{
						this._heroShowItems[j].GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._选择菜单__焦点进入, null);
						break;
					}
				}
				this._lastIndex = this.currentIndex;
			}
		}

		public void RefreshHeroInfo()
		{
		}

		public PlayerHeroData.HeroDefine currentHeroDefine
		{
			get
			{
				return PlayerHeroData.single.heroDefines[this.currentIndex];
			}
		}

		/// <summary>
		/// Slot plus first shown index; for example, slot 2 with _roleLeftIndex 4 gives define 6.
		/// </summary>
		public int currentIndex
		{
			get
			{
				return this._itemsIndex + this._roleLeftIndex;
			}
		}
	}
