/*
 * Drives one node of a role-upgrade tree. Awake finds the node's saved role record in
 * GameDataSave.currMonsterData by matching _name, grays or colors the icon, and hides a locked
 * node. Start shows the star row chosen by _maxLevel and marks completed stars. It then walks
 * _branch: targets whose _levelOpen the current level has reached are unlocked and processed
 * recursively, and every non-null target gets a connector line from LeveOnLine. Update recolors
 * the cost text each frame against GameDataSave.currCap.
 */
using UnityEngine;
using ExternDefine;
using static GameEnum;

/// <summary>
/// One row of star markers: their positions anchor connector lines and their SpriteRenderers show
/// completed levels.
/// </summary>
public class RUstartPosList : MonoBehaviour
{
	public Transform[] _startPos;
}


public class RoleUpgradeItem : MonoBehaviour {

	[System.Serializable]
	public class Link{
		[HideInInspector]
		public MultiLineRenderer _line = null;
		public RoleUpgradeItem _linkItem;
		/// <summary>
		/// Current level at which the target unlocks; it also picks the star marker the line starts
		/// from.
		/// </summary>
		public int _levelOpen;
	}

	[System.Serializable]
	public class LevelInfo{
		public int _upgradeValue;
		public Sprite _roleIcon;
		public float _aberranceRate = 0.2f;
	}

	public string _name;
	public SpriteRenderer _roleIcon;
	public TextMesh _levelValue;
	public TextMesh _nameLink;
	public Sprite _starBg;
	public Sprite _starlock;
	public Sprite _starComplete;
	public Transform _maxTag;
	public Color _enoughCap;
	public Color _notEnoughCap;
	public RUstartPosList[] _RUstartPosLists;
	public LevelInfo[] _levelInfos;
	public Link[] _branch;
	public bool _unlock;
	
	public bool _randomPrefab = false;

	[HideInInspector]
	public GameDataSave.RoleInfo _roleInfo;

	public Material _grayShader;
	public Material _spritesDefualtMaterial;
	public Material _unlockLine;
	public Material _lockLine;

	public int _maxLevel;
	
	void Awake()
	{
		// The first entry whose name equals _name wins; with no match _roleInfo stays unset.
		for(int i = 0 ;i != GameDataSave.currMonsterData.roleInfo.Length; ++i){
			if(GameDataSave.currMonsterData.roleInfo[i].name.Equals(_name)){
				_roleInfo = GameDataSave.currMonsterData.roleInfo[i];
				break;
			}
		}

		// _maxLevel is used as an index into _RUstartPosLists, so it stops at the last list.
		_maxLevel = Mathf.Min(_RUstartPosLists.Length - 1, _roleInfo.maxLevel);
		if(_nameLink!=null){
			_nameLink.text = _name;
		}
		// Indexed without a range check, so currentLevel must be below _levelInfos.Length here.
		_roleIcon.sprite = _levelInfos[_roleInfo.currentLevel]._roleIcon;

		SetUnlockEffect(_roleInfo.unlock);
		
		// A parent's UpdateBranch reactivates hidden nodes, either as unlocked or as grayed
		// targets.
		if(_roleInfo.unlock == false){
			gameObject.SetActive(false);
		}
	}
	
	// Use this for initialization
	void Start () {
		_RUstartPosLists[_maxLevel].gameObject.SetActive(true);
		UpdateCurrentLevel(false);
		UpdateBranch(false);
		UpdateUpgradeValue();
	}

	/// <summary>
	/// Marks the first currentLevel markers of the active row complete, e.g. level 2 sets markers 0
	/// and 1; unlockEvent is not read.
	/// </summary>
	public void UpdateCurrentLevel(bool unlockEvent)
	{
		for(int i = 0; i!=_roleInfo.currentLevel; ++i){
			SpriteRenderer sr = _RUstartPosLists[_maxLevel]._startPos[i].GetComponent<SpriteRenderer>();
			if(sr!=null){
				sr.sprite = _starComplete;
			}
		}
	}

	/// <summary>
	/// Only unlocked nodes act. A reached link unlocks a still-locked target, fires its UI trigger
	/// if unlockEvent is set, and recurses with true, so the whole cascade fires; its line uses
	/// _unlockLine. An unreached link only shows the grayed target with _lockLine, e.g. _levelOpen
	/// 2 at level 1.
	/// </summary>
	public void UpdateBranch(bool unlockEvent)
	{
		if(_roleInfo.unlock){
			for(int i = 0; i != _branch.Length; ++i){
				if(_branch[i]._linkItem!=null) {
					if(_roleInfo.currentLevel>= _branch[i]._levelOpen){
						// Already-unlocked targets skip the trigger and recursion but still get
						// their line redrawn.
						if(!_branch[i]._linkItem._roleInfo.unlock){
							_branch[i]._linkItem.gameObject.SetActive(true);
							_branch[i]._linkItem.SetUnlockEffect(true);
							_branch[i]._linkItem.UpdateUpgradeValue();
							
							UnityAI ai = _branch[i]._linkItem.GetComponent<UnityAI>();
							if(ai!=null && unlockEvent){
								ai.Trigger(TriggerSource.UI,ThreadDefine.TriggerSelect._升级UI__解锁,null);
							}
							_branch[i]._linkItem.UpdateBranch(true);
						}
						LeveOnLine(this, _branch[i], _branch[i]._linkItem, new Color(1,1,1,1),_unlockLine);
					}else{
						_branch[i]._linkItem.gameObject.SetActive(true);
						LeveOnLine(this, _branch[i], _branch[i]._linkItem, new Color(1,1,1,1),_lockLine);
					}
				}
			}
		}
	}

	/// <summary>
	/// Stores the flag in the role record and pairs default material with visible cost text, gray
	/// material with hidden text.
	/// </summary>
	public void SetUnlockEffect(bool unlock)
	{
		_roleInfo.unlock = unlock;
		if(unlock){
			_levelValue.gameObject.SetActive(true);
			_roleIcon.material = _spritesDefualtMaterial;
		}else{
			_levelValue.gameObject.SetActive(false);
			_roleIcon.material = _grayShader;
		}
	}
	
	/// <summary>
	/// Shows the next cost while unlocked and below maxLevel, leaving the text unchanged if
	/// levelData is too short. At or above maxLevel it shows _maxTag; in every other case it hides
	/// the text.
	/// </summary>
	public void UpdateUpgradeValue()
	{
		if(_roleInfo.currentLevel<_roleInfo.maxLevel && _roleInfo.unlock){
			if(_roleInfo.currentLevel<_roleInfo.levelData.Length){
				_levelValue.text = _roleInfo.levelData[_roleInfo.currentLevel].upgradeValue.ToString();		
			}
		}else{
			if(_roleInfo.currentLevel >=_roleInfo.maxLevel){
				_maxTag.gameObject.SetActive(true);
			}
			_levelValue.gameObject.SetActive(false);
		}
		
		if(_roleInfo.currentLevel<_levelInfos.Length){
			_roleIcon.sprite = _levelInfos[_roleInfo.currentLevel]._roleIcon;
		}
	}

	/// <summary>
	/// Level n uses marker n-1, clamped to 0 and to the active row's last marker: _levelOpen 3 on a
	/// 2-marker row gives index 1. With maxLevel 0 it uses row 0's first marker, and with no rows
	/// it returns the origin.
	/// </summary>
	public Vector3 GetLineStartPosForLeve(int leve)
	{
		leve = Mathf.Max(0,leve - 1);
		if(_roleInfo.maxLevel>0 && _RUstartPosLists.Length>0){
			RUstartPosList lis = _RUstartPosLists[_maxLevel];
			int inx = Mathf.Min(lis._startPos.Length-1,leve);
			return lis._startPos[inx].position;
		}else{
			if(_RUstartPosLists.Length>0){
				RUstartPosList lis = _RUstartPosLists[0];
				if(lis!=null){
					return lis._startPos[0].position;
				}
			}
		}
		return new Vector3();
	}
	
	/// <summary>
	/// Builds a four-segment right-angled connector from this node's star marker to the nearest of
	/// the target collider's left-middle, top-middle and right-middle points. Any old line for the
	/// link is destroyed first.
	/// </summary>
	public void LeveOnLine(RoleUpgradeItem start,Link linInfo, RoleUpgradeItem end, Color color,Material lineMaterial)
	{
		if(end==null){
			return;
		}
		
		if(linInfo._line!=null){
			Destroy(linInfo._line.gameObject);
		}

		MultiLineRenderer line = MultiLineRenderer.Create(start.transform,0.4f,0.4f,color);
		line.SetMaterial(lineMaterial);
		
		BoxCollider startCollider = start.GetComponent<BoxCollider>();
		BoxCollider endCollider = end.GetComponent<BoxCollider>();
		Vector3 t = new Vector3();
		Vector3 startPos = GetLineStartPosForLeve(linInfo._levelOpen);
		Vector3 top1 = new Vector3(endCollider.bounds.min.x,endCollider.bounds.min.y+endCollider.bounds.size.y/2);
		Vector3 top2 = new Vector3(endCollider.bounds.min.x+endCollider.size.x/2,endCollider.bounds.max.y);
		// Depth offset per link: 5 levels with _levelOpen 2 gives 0.03, so lines for different
		// levels sit at different z.
		float a = (start._levelInfos.Length - linInfo._levelOpen) * 0.01f;
		if(Vector3.Distance(startPos,top1)<Vector3.Distance(startPos,top2))
		{
			t.x = top1.x;
			t.y = top1.y;
			t.z = top1.z;
		}else{
			t.x = top2.x;
			t.y = top2.y;
			t.z = top2.z;
		}

		top1.x = endCollider.bounds.max.x;
		top1.y = endCollider.bounds.min.y+endCollider.size.y/2;
		
		if(Vector3.Distance(startPos,top1)<Vector3.Distance(startPos,t))
		{
			t.x = top1.x;
			t.y = top1.y;
			t.z = top1.z;
		}
		t.z = start.transform.position.z + a;
		
		Vector3 t2,t3;
		t3 = new Vector3();
		int indx = 0;
		for(int i = 0; i!= start._branch.Length; ++i){
			if(end.Equals(start._branch[i]._linkItem)){
				indx = i;
				break;
			}
		}

		// Earlier slots drop further below the marker: 0.2 + indxpos, e.g. 1.1 for slot 0 of 3. If
		// the marker is above the target, the drop goes straight to the target's height instead.
		float indxpos = (start._branch.Length - indx)*0.3f;
		if(startPos.y>t.y){
			t2 = new Vector3(startPos.x,t.y,startPos.z);
		}else{
			t2 = new Vector3(startPos.x,startPos.y-0.2f-indxpos,startPos.z);
		}
		t2.z = t.z;
		line.AddLine(startPos,new Vector3(t2.x,t2.y-0.04f,t2.z));

		
		// Splits the gap between the colliders into branch count + 2 parts; slot i's vertical lane
		// sits (i+1) parts left of the target's left edge. For example, a gap of 6 with 1 branch
		// puts slot 0 at 2.
		float firth = startCollider.bounds.max.x;
		float lasth = endCollider.bounds.min.x;
		float c = lasth - firth;
		c/=(start._branch.Length+2);
		float ccount = (indx + 1)*c;
		
		t3.x = endCollider.bounds.min.x - ccount;
		t3.y = t2.y;
		t3.z = t2.z;
		// The 0.04 and 0.045 offsets push segment ends past each corner so adjoining segments
		// overlap.
		line.AddLine(new Vector3(t2.x-0.045f,t2.y,t2.z),new Vector3(t3.x + 0.045f,t3.y,t3.z));
		
		
		t2.x = t3.x;
		t2.y = t.y;
		line.AddLine(new Vector3(t3.x,t3.y-0.045f,t3.z), new Vector3(t2.x, t2.y+0.045f,t2.z));
		line.AddLine(new Vector3(t2.x-0.045f,t2.y,t2.z), t);
		
		linInfo._line = line;
	}
	
    /// <summary>
    /// Same endpoint choice and depth offset as LeveOnLine, but with width 1, a fixed 0.6 drop, the
    /// vertical lane 1 unit left of the target point, and an "S" sprite child at each of the three
    /// corners.
    /// </summary>
    public void LeveOnLine2(RoleUpgradeItem start,Link linInfo, RoleUpgradeItem end, Color color,Material lineMaterial, Sprite spinodalSprite, Material spinodalMaterial)
	{
		if(end==null){
			return;
		}
		
		if(linInfo._line!=null){
			Destroy(linInfo._line.gameObject);
		}
		
		MultiLineRenderer line = MultiLineRenderer.Create(start.transform,1f,1f,color);
		line.SetMaterial(lineMaterial);
		GameObject go;
		SpriteRenderer sr;
		
		BoxCollider endCollider = end.GetComponent<BoxCollider>();
		Vector3 t = new Vector3();
		Vector3 startPos = GetLineStartPosForLeve(linInfo._levelOpen);
		Vector3 top1 = new Vector3(endCollider.bounds.min.x,endCollider.bounds.min.y+endCollider.bounds.size.y/2);
		Vector3 top2 = new Vector3(endCollider.bounds.min.x+endCollider.size.x/2,endCollider.bounds.max.y);
		float a = (start._levelInfos.Length - linInfo._levelOpen) * 0.01f;
		if(Vector3.Distance(startPos,top1)<Vector3.Distance(startPos,top2))
		{
			t.x = top1.x;
			t.y = top1.y;
			t.z = top1.z;
		}else{
			t.x = top2.x;
			t.y = top2.y;
			t.z = top2.z;
		}

		top1.x = endCollider.bounds.max.x;
		top1.y = endCollider.bounds.min.y+endCollider.size.y/2;
		
		if(Vector3.Distance(startPos,top1)<Vector3.Distance(startPos,t))
		{
			t.x = top1.x;
			t.y = top1.y;
			t.z = top1.z;
		}
		t.z = start.transform.position.z + a;
		
		Vector3 t2,t3;
		t3 = new Vector3();
		if(startPos.y>t.y){
			t2 = new Vector3(startPos.x,t.y,startPos.z);
		}else{
			t2 = new Vector3(startPos.x,startPos.y-0.6f,startPos.z);
		}
		t2.z = t.z;

		line.AddLine(startPos,t2);
		// Children of the line, so destroying the line on redraw removes them too.
		go =  new GameObject("S");
		go.transform.SetParent(line.transform);
		go.transform.position = t2;
		sr = go.AddComponent<SpriteRenderer>();
		sr.material = spinodalMaterial;
		sr.sprite = spinodalSprite;

		t3.x = t.x - 1f;
		
		t3.y = t2.y;
		t3.z = t2.z;
		line.AddLine(t2,t3);
		go =  new GameObject("S");
		go.transform.SetParent(line.transform);
		go.transform.position = t3;
		sr = go.AddComponent<SpriteRenderer>();
		sr.material = spinodalMaterial;
		sr.sprite = spinodalSprite;

		t2.x = t3.x;
		t2.y = t.y;
		line.AddLine(t3, t2);
		go =  new GameObject("S");
		go.transform.SetParent(line.transform);
		go.transform.position = t2;
		sr = go.AddComponent<SpriteRenderer>();
		sr.material = spinodalMaterial;
		sr.sprite = spinodalSprite;
		line.AddLine(t2, t);
		
		linInfo._line = line;
	}

	/// <summary>
	/// Colors visible cost text by whether currCap covers the current level's upgradeValue; the
	/// inequality checks skip unchanged assignments.
	/// </summary>
	void Update()
	{
		if(_levelValue.gameObject.activeSelf && _roleInfo.levelData.Length>0){
			if(GameDataSave.currCap >= _roleInfo.levelData[_roleInfo.currentLevel].upgradeValue){
				if(_levelValue.color!= _enoughCap){
					_levelValue.color = _enoughCap;
				}
			}else if(_levelValue.color != _notEnoughCap){
				_levelValue.color = _notEnoughCap;
			}
		}
	}
}
