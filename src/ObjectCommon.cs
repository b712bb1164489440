/*
 * Exposes small helpers on a UI object: its Image, int-to-text conversion, its Canvas sorting
 * order and the global TrackFightUi.hide flag.
 */
using UnityEngine;
using UnityEngine.UI;

    public class ObjectCommon : MonoBehaviour {
    public Image GetImage()
        {
            return this.GetComponent<Image>();
        }
    public string IntToString(int i)
    {
        return i.ToString();
    }
    /// <summary>
    /// 遮罩影响原来的ui排序
    /// </summary>
    public void SetCanvasSortOrder(int order)
    {
        this.GetComponent<Canvas>().sortingOrder = order;
    }
    public void SetHideTrackClearUI(bool h)
    {
        TrackFightUi.hide = h;
    }
}
