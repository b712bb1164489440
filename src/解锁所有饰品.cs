/*
 * Offers a one-price unlock of every item from HeroGenius.single.GetAllSelectMenuItem. Start fires
 * _事件触发__关闭 on _eventAi when nothing is left locked. BuyAll deducts _所需水晶 from
 * GameDataSave.currSj, unlocks each item, and fires 完成, or fires 水晶不足 when the balance is short.
 */
using UnityEngine;
using UnityEngine.UI;

public class 解锁所有饰品 : MonoBehaviour
{
    public int _所需水晶;
    public UnityAI _eventAi;

    // Use this for initialization
    void Start()
    {
        if (!CheckHaslock())
        {
            _eventAi.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__关闭);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Returns true as soon as one item's GeniusHorizontal reports locked; an empty list gives
    /// false, and each item must carry that component.
    /// </summary>
    bool CheckHaslock()
    {
        var shows = HeroGenius.single.GetAllSelectMenuItem();
        for (int i = 0; i != shows.Count; i++)
        {
            var click = shows[i].GetComponent<GeniusHorizontal>();
            if (!click.isUnlock())
            {
                return true;
            }
        }

        return false;
    }

    public void BuyAll()
    {
        // Equal amounts pass: 100 held against a price of 100 leaves 0.
        if (GameDataSave.currSj >= _所需水晶)
        {
            GameDataSave.currSj -= _所需水晶;

            var shows = HeroGenius.single.GetAllSelectMenuItem();
            for (int i = 0; i != shows.Count; i++)
            {
                var click = shows[i].GetComponent<GeniusHorizontal>();
                click.UnlockNoBuy();
            }

            _eventAi.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__完成);
        }
        else
        {
            _eventAi.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__水晶不足);
        }
    }
}
