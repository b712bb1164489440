/*
 * Keeps a UI Text showing GameDataSave.currCap and rewrites it only when the value differs from
 * the last one shown. Starting _lastCap at -1 makes the first Update write unless currCap is -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiCapInfo : MonoBehaviour
{
    public Text _cap;
    int _lastCap = -1;
    GameDataSave.SaveSlot _saveSlot;

    private static bool s_init = false;

    void Awake()
    {
        if (!s_init)
        {
            s_init = true;
        }
    }

    void Update()
    {
        if (this._lastCap != GameDataSave.currCap)
        {
            this._lastCap = GameDataSave.currCap;
            this._cap.text = GameDataSave.currCap.ToString();
        }
    }
}
