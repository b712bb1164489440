using UnityEngine;

/// <summary>
/// Has no behaviour of its own.
/// </summary>
public class StopMainManu : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }
}
