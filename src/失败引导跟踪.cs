/*
 * On the first Update, fires _事件顺序__0, _1 and _2 on this object's UnityAI, one for each flag of
 * _defeat that is set, so several can fire in the same frame. It then disables itself, so the
 * checks run once per enable.
 */
using UnityEngine;

public class 失败引导跟踪 : MonoBehaviour
{
    public Defeat _defeat;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (_defeat._有接力)
        {
            GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件顺序__0);
        }
        if (_defeat._多角色全部死亡)
        {
            GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件顺序__1);
        }
        if (_defeat._1角色死亡)
        {
            GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件顺序__2);
        }
        enabled = false;
    }
}
