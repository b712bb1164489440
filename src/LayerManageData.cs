using UnityEngine;
/// <summary>
/// 层次管理数据
/// </summary>
public class LayerManageData : MonoBehaviour
{
    public GameStruct.RenderLayerInfo[] _layerInfoArray;
    public int _selfSId = 1; // 自身SID
    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
	
	}
}
