/*
 * Moves _ctrlPos to a fixed far-off point while the shared static hide flag is true, and back to
 * its Awake position when it is false. Each instance reacts only when the flag differs from its
 * own copy, and every Awake resets the flag to false.
 */
using UnityEngine;

public class TrackFightUi : MonoBehaviour {
    public Transform _ctrlPos;

    static bool s_hide = false;
    public static bool hide
    {
        get
        {
            return s_hide;
        }
        set
        {
            s_hide = value;
        }
    }

    
    bool _hide;
    Vector3 _oldPos;
	void Awake () {
        s_hide = false;
        _oldPos = _ctrlPos.position;
	}
	
	// Update is called once per frame
	void Update () {
        if (_ctrlPos != null)
        {
            if (s_hide != _hide)
            {
                _hide = s_hide;

                if (_hide == false)
                {
                    _ctrlPos.position = _oldPos;
                }
                else
                {
                    _ctrlPos.position = new Vector3(-20000, 100000, -100000);
                }
            }
        }
	}
}
