/*
 * Opens the level purchase window for the current hero, filling its title, cost text and cost from
 * the level table entry at the hero's current level.
 */
using UnityEngine;
using UnityEngine.UI;

public class _购买等级 : MonoBehaviour {

    /// <summary>
    /// 购买窗口的预设
    /// </summary>
    public GameObject _购买窗口资源;

    public HeroInfoPlane _heroInfoPlane;

   

	public void Buy() {
        var heroAttr = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (heroAttr != null) {
            var heroDefine = PlayerHeroData.single.GetHeroDefineForNameSid(heroAttr.sid);
            {
                var go = GameObject.Instantiate(_购买窗口资源) as GameObject;
                var p = go.GetComponent<_购买等级窗口>();
                if (p._title != null) {
                    p._title.text = ("购买");
                }
                if (p._info != null) {
                    p._info.text = (heroDefine.levels[heroAttr.level].nextLevelCap.ToString());
                }
                // The window's Start reads this same cost again from the table, so this assignment
                // only holds until then.
                p._所需瓶盖 = heroDefine.levels[heroAttr.level].nextLevelCap;
                p._heroInfoPlane = _heroInfoPlane;
            }
        }
	}
}
