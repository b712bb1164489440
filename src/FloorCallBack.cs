/*
 * Sets this GameObject's tag to "FB" when the component wakes.
 */
using UnityEngine;

public class FloorCallBack : MonoBehaviour {
    public void Awake()
    {
	    transform.tag = "FB";	    
    }
}
