/*
 * Writes the build version from a PackInfo into a Text when the object starts.
 */
using UnityEngine;
using UnityEngine.UI;


public class PackVersion : MonoBehaviour {
    public Text _versionText;
    public PackInfo _versionInfo;

    void Start()
    {
        // With head "v" and parts 1, 2 and 3, the text reads "v 1.2.3".
        _versionText.text = _versionInfo.bundleVersionHead+" "+
            _versionInfo.bundleVersion1.ToString()
            + "." + _versionInfo.bundleVersion2.ToString()
            + "." + _versionInfo.bundleVersion3.ToString();
    }
    
     	
	// Update is called once per frame
	void Update () {
	
	}
}
