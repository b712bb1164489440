using UnityEngine;

/// <summary>
/// Only holds a shadow Transform reference. Start and Update are empty.
/// </summary>
public class ShadowProjectorLink : MonoBehaviour
{

    public Transform _shadow;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
