/*
 * Fills the hero info panel for the hero selected by GameDataSave.currPlayerData._heroSid. _升级
 * recomputes the current hero's attack and HP. It then shows level, attack, HP and upgrade cost
 * when a hero attribute exists, or shows the unlock cost and fires a UnityAI trigger when none
 * does. _购买等级 raises the hero's level when currCap covers the cost and a higher level exists, then
 * refreshes the panel through _升级. Awake publishes the instance through single.
 */
using UnityEngine;
using UnityEngine.UI;


public class HeroInfoPlane : MonoBehaviour {
	public Image[] _难度 = null;
	public SpriteRenderer _人物头像 = null;
	public SpriteRenderer _人物名图 = null;
	public TextMesh _人物名 = null;
	public Transform _已解锁 = null;
	public Transform _未解锁 = null;
	
	public TextMesh _等级 = null;
	public TextMesh _攻击力 = null;
	public TextMesh _生命值 = null;
	public TextMesh _升级所需 = null;
	public TextMesh _解锁所需 = null;

    static HeroInfoPlane s_HeroInfoPlane = null;
    static public HeroInfoPlane single { get { return s_HeroInfoPlane; } }

    void Awake()
    {
        s_HeroInfoPlane = this;
    }

    void Start()
    {
	}
	

	public void _升级()
	{
		if (HeroSelect.single != null && HeroSelect.single.currentHero != null )
		{
		HeroSelect.single.currentHero.CalculateAttack
        (GameDataSave.currPlayerData._heroSid);
		HeroSelect.single.currentHero.CalculateMaxHP
        (GameDataSave.currPlayerData._heroSid);
		}


		PlayerHeroData.HeroDefine tHeroDefine = 
			PlayerHeroData.single.GetHeroDefineForNameSid
			(GameDataSave.currPlayerData._heroSid);
		
		GameDataSave.HeroAttribute tHeroAttibute = 
			GameDataSave.currPlayerData.GetPlayerHeroAttribute();
		
		if (tHeroAttibute != null)
		{
			if (GetComponent<UnityAI>() != null)
			{
				GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._解锁英雄__盖瓶显示 );
			}
			// Levels are stored 0-based and shown 1-based, so a stored level of 0 displays as 1.
			_等级.text = (tHeroAttibute.level + 1).ToString ();
			_攻击力.text = HeroSelect.single.currentHero.attackPower.ToString ();
			

			// Clamps to the last entry, so with 5 levels a stored level of 7 reads levels[4].
			int _levelsId = Mathf.Min(tHeroAttibute.level , 
			                          tHeroDefine.levels.Length-1);
			
			
			_升级所需.text = tHeroDefine.levels[_levelsId].nextLevelCap.ToString();

			GameDataSave.HeroLevel tlevel = tHeroDefine.GetHeroLevel( tHeroAttibute.level );

			if (tlevel != null)
			{
				_生命值.text = HeroSelect.single.currentHero.maxHP.ToString() ;
				_攻击力.text = HeroSelect.single.currentHero.attackPower.ToString() ;
			}
		}else{
			_解锁所需.text = tHeroDefine._解锁所需.ToString();

			// _所需为水晶 decides which of the two triggers fires.
			if (tHeroDefine._所需为水晶 == false)
			{
				GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._解锁英雄__盖瓶显示 );
			}else{
				GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._解锁英雄__水晶显示 );
			}
		}

            _人物名.text = tHeroDefine._人物名;
            _人物头像.sprite = tHeroDefine._人物头像;
            _人物名图.sprite = tHeroDefine._人物名图;
	}

	public void _购买等级()
	{
		GameDataSave.HeroAttribute tHeroAttibute = 
			GameDataSave.currPlayerData.GetPlayerHeroAttribute();
		
		if (tHeroAttibute != null)
		{
			PlayerHeroData.HeroDefine tHeroDefine =
				PlayerHeroData.single.GetHeroDefineForNameSid(
					tHeroAttibute.sid);
			
			// With 5 levels and a stored level of 3, this needs levels[3].nextLevelCap <= currCap
			// and 4 <= 4, so level 4 is the highest reachable. currCap is only compared here.
			if ( tHeroDefine.levels[tHeroAttibute.level].nextLevelCap <=GameDataSave.currCap && 
			                       tHeroAttibute.level + 1 <= tHeroDefine.levels.Length - 1)
			{
				tHeroAttibute.level++;
				
				_升级();
			}
		}
		
	}
}
