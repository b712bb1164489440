using UnityEngine;

/// <summary>
/// Logs every collider that stays inside this object's trigger, once per physics step.
/// </summary>
public class ShadowTestBox : MonoBehaviour
{


    void OnTriggerStay(Collider other)
    {
        Debug.Log(other);
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
