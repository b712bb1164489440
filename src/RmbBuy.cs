/*
 * Adds configured amounts to the GameDataSave stores and saves everything, either directly through
 * BUY or, in _水晶换其他, after paying _扣除水晶 from currSj. When currSj is below that cost, it fires the
 * attached UnityAI trigger instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class RmbBuy : MonoBehaviour {

	public float _rmb;
	
	public Text _人民币Text;
	public Text _水晶Text;
	
	public int _所得水晶 = 0;
	public int _所得体力 = 0;
	public int _所得瓶盖 = 0;
	public int _所得血瓶 = 0;
	
	public int _扣除水晶 = 0;
	
	void Start () {
	}
	public void BUY(){
		
		 GameDataSave.currSj += _所得水晶;
	     GameDataSave.currPlayerData._VIT += _所得体力;
	      GameDataSave.currCap += _所得瓶盖;
	     GameDataSave.currPlayerData._bottle += _所得血瓶;
		
		 GameDataSave.SaveAll();
	 
	}
	
	public void _水晶换其他(){
	  // An equal balance is enough: currSj 10 with a cost of 10 pays down to 0, and BUY then adds
	  // _所得水晶.
	  if(GameDataSave.currSj >= _扣除水晶){
	       GameDataSave.currSj -= _扣除水晶;
	     BUY();
	  }else{
		  ((UnityAI)GetComponent(typeof(UnityAI))).Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__不足);
	}
	}
	
}
