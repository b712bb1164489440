/*
 * Each frame, Clc recomputes the 水晶 cost and the 瓶盖 yield, but only when the slider or
 * GameDataSave.currPlayerData._sj has changed, shows both values, and stores them on the sibling
 * RmbBuy. 兑换 then spends the stored cost from GameDataSave.currSj and calls RmbBuy.BUY, or fires
 * _事件触发__不足.
 */
using UnityEngine;
using UnityEngine.UI;

public class 兑换瓶盖 : MonoBehaviour {
    public Text _水晶;
    public Text _瓶盖;
    public Text _总瓶盖;
    public Text _exchange;
    public Transform _不足提示;
    public Slider _slider;
    public float _比例;
    float _lastValue = -1;
    int _lastSj = -1;

	// Use this for initialization
	void Start () {
        Clc();
	}
	
	// Update is called once per frame
	void Update ()
    {
        Clc();
    }

    void Clc()
    {
        if(_lastValue != _slider.value || _lastSj != GameDataSave.currPlayerData._sj)
        {
            // A changed _sj resets the slider to 0 before it is recorded, so the cost restarts
            // from the minimum.
            if(_lastSj != GameDataSave.currPlayerData._sj)
            {
                _slider.value = 0;
            }
            _lastValue = _slider.value;
            _lastSj = GameDataSave.currPlayerData._sj;
            _总瓶盖.text = GameDataSave.currPlayerData._sj+"";
            // Slider 0.25 with _sj 10 gives ceil(2.5) = 3; the floor of 1 applies at slider 0 or
            // _sj 0.
            var 扣除水晶 = Mathf.CeilToInt(_slider.value * GameDataSave.currPlayerData._sj);
            扣除水晶 = Mathf.Max(1, 扣除水晶);
            // The cast truncates: a cost of 3 with _比例 1.5 gives 4.
            var 所得瓶盖 = (int)(扣除水晶 * _比例);
            _水晶.text = 扣除水晶+"";
            _瓶盖.text = 所得瓶盖+"";
            var rmb = GetComponent<RmbBuy>();
            rmb._所得瓶盖 = 所得瓶盖;
            rmb._扣除水晶 =  扣除水晶;
            if(扣除水晶 <= GameDataSave.currPlayerData._sj)
            {
                _不足提示.gameObject.SetActive(false);
            }
            else
            {
                _不足提示.gameObject.SetActive(true);
            }
      
        }
    }

    public void 兑换()
    {
        var rmb = GetComponent<RmbBuy>();
        if (GameDataSave.currSj >= rmb._扣除水晶)
        {
            GameDataSave.currSj -= rmb._扣除水晶;
            rmb.BUY();
            GameDataSave.currPlayerData._exchange++;
        }
        else
        {
            GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__不足);
        }
    }
}
