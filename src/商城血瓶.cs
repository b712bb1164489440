using UnityEngine;
using UnityEngine.UI;

public class 商城血瓶 : MonoBehaviour
{
    public Text _bottleText;
    int _lastBottle = -1;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Sets the text only when the count changes. The initial -1 forces an update on the first
        // frame.
        if ((_lastBottle != GameDataSave.currPlayerData._bottle))
        {
            _lastBottle = GameDataSave.currPlayerData._bottle;
            if(_bottleText != null)
                _bottleText.text = _lastBottle+"";
        }
    }
}
