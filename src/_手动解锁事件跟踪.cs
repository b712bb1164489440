/*
 * On disable, stores UAiAtionViewPlay.s_singleAtionId, clears it to -1 and fires an update on
 * _viewHeroAi; on enable, restores the stored id, which is -1 on the first enable.
 */
using UnityEngine;

public class _手动解锁事件跟踪 : MonoBehaviour {
    int _old = -1;
    private void OnEnable()
    {
        UAiAtionViewPlay.s_singleAtionId = _old;
    }

    private void OnDisable()
    {
        _old = UAiAtionViewPlay.s_singleAtionId;
        UAiAtionViewPlay.s_singleAtionId = -1;
        SkillSystem.single._viewHeroAi.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新);
    }
}
