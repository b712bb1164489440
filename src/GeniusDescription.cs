using UnityEngine;
using ExtendMethods;

/// <summary>
/// Holds the text fields and upgrade panel that GeniusCard fills for the chosen talent.
/// </summary>
public class GeniusDescription : MonoBehaviour
{

    public TextMesh _name;
    public TextMesh _desc;
    public TextMesh _lvCap;
    public TextMesh _talk;

    public Transform _upgradePlane;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

   
}
