/*
 * view() clears UAiAtionViewPlay.s_singleAtionId to -1, then fires _事件触发__更新 on _viewHeroAi.
 */
using UnityEngine;

public class _001 : MonoBehaviour {

	public void view()
    {
        UAiAtionViewPlay.s_singleAtionId = -1;
        SkillSystem.single._viewHeroAi.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新);
    }
}
