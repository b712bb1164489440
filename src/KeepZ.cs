using UnityEngine;
//暂时测试组件，用来保持z坐标为一直值
public class KeepZ : MonoBehaviour
{
    public float _keepZ;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Forces the Z coordinate every physics step, overriding any other movement in Z.
    /// </summary>
    void FixedUpdate()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, _keepZ);
    }
}
