/*
 * Closing recomputes the selected hero's attack and max HP from the current player's hero sid;
 * Refurbish delegates to the hero info plane's level refresh.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class W武器界面 : MonoBehaviour {
    public void Close() {
        //计算当前玩家的攻击力
        if (HeroSelect.single != null && HeroSelect.single.currentHero != null) {
            HeroSelect.single.currentHero.CalculateAttack(GameDataSave.currPlayerData._heroSid);
            HeroSelect.single.currentHero.CalculateMaxHP(GameDataSave.currPlayerData._heroSid);
        }
    }

    public void Refurbish() {
        HeroInfoPlane.single._升级();
    }

}
