/*
 * Opens star indicators chosen by a bit mask.
 */
using UnityEngine;
using UnityEngine.UI;

public class _地图星显 : MonoBehaviour {

    public UnityAI[] _星;

    public void OpenStar(int starBit) {
        for(int i = 0; i != 3; ++i) {
            // Bit i opens star i, so starBit 5 (binary 101) opens stars 0 and 2.
            if((starBit & (1 << i)) != 0) {
                _星[i].Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__打开);
            }
        }
    }
}
