/*
 * Holds a version label and three numeric version parts for display.
 */
using UnityEngine;

public class PackInfo : MonoBehaviour {
    public string bundleVersionHead;
    public int bundleVersion1;
    public int bundleVersion2;
    public int bundleVersion3;
}
