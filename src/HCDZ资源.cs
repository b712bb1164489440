using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The parts of the goods window that show one received good; FetchGoods and HCDZ获得道具 fill them.
/// </summary>
public class HCDZ资源 : MonoBehaviour
{
    /// <summary>
    /// The goods window's AI; a reward that can't be given cancels the window through it.
    /// </summary>
    public UnityAI _goodsAi;
    public Image _图;
    public Text _描述;
    /// <summary>
    /// The amount; hidden for a weapon.
    /// </summary>
    public Text _值;
}
