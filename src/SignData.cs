/*
 * Drives a sign entry's UnityAI from one slot of the player's sign array, using _data as a 1-based
 * index. Each change in the slot fires an event for its state, and Sign moves the slot from 1 to
 * 2.
 */
using GameDefine;
using UnityEngine;

public class SignData : MonoBehaviour
{
    public int _data;
    UnityAI _ai;
    int _lastState = -1;
    void Start()
    {
        _ai = GetComponent<UnityAI>();
        UpdateState();
    }

    void Update()
    {
        UpdateState();
    }

    void UpdateState()
    {
        // Because _lastState starts at -1, the first check from Start always fires an event. State
        // 0 fires _事件顺序__0, 2 fires __1 and 1 fires __2; any other value fires nothing.
        if (_lastState != GameDataSave.currPlayerData._sign.d[_data-1])
        {
            _lastState = GameDataSave.currPlayerData._sign.d[_data - 1];
            if (GameDataSave.currPlayerData._sign.d[_data - 1] == 0)
                _ai.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件顺序__0, null);
            if (GameDataSave.currPlayerData._sign.d[_data - 1] == 2)
                _ai.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件顺序__1, null);
            if (GameDataSave.currPlayerData._sign.d[_data - 1] == 1)
                _ai.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件顺序__2, null);
        }
    }
    public void Sign()
    {
        if (GameDataSave.currPlayerData._sign.d[_data - 1] == 1)
        {
            GameDataSave.currPlayerData._sign.d[_data - 1] = 2;
            // On the next UpdateState the slot reads 2, so _事件顺序__1 fires as well.
            _ai.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__完成, null);
        }
    }
}
