using UnityEngine;

public class StoGameUiEffect : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
        Debug.Log(transform.name);
	}
    void SetupUiCtrl( Transform tran )
    {

    }
}
