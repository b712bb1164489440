/*
 * On Start, activates one randomly chosen entry of _ps and deactivates the rest.
 */
using UnityEngine;

public class loadPs : MonoBehaviour
{

    public GameObject[] _ps;
    void Start()
    {
        // The int form of Random.Range excludes Length, so rand is a valid index: 3 entries give
        // 0, 1 or 2.
        var rand = Random.Range(0, _ps.Length);
        for (int i = 0; i != _ps.Length; i++)
        {
            if (rand != i)
            {
                _ps[i].gameObject.SetActive(false);
            }
            else
            {
                _ps[i].gameObject.SetActive(true);
            }
        }
    }

}
