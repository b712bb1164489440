using UnityEngine;

/// <summary>
/// Preview and camera anchors for one map node on the stage map, plus the path objects for its four
/// directions.
/// </summary>
public class MapNodeViewCtrl : MonoBehaviour {
    /// <summary>
    /// 场景节点预设资源
    /// </summary>
    public GameObject _sceneNodeRes;
    
    /// <summary>
    /// 之前场景的镜头视角，驱动目标：进入初始化偏移
    /// </summary>
    public Transform _camerEnterPos;
    
    /// <summary>
    /// 选择场景的镜头视角, 驱动对象：选中物品追逐
    /// </summary>
    public Transform _cameraSelectPos;
    
    /// <summary>
    /// 视角中心，对于视角压缩的时候有用
    /// </summary>
    public Transform _focusPos;

    /// <summary>
    /// 该场景节点视窗平面，主要是节点的预览
    /// </summary>
    public SpriteRenderer _viewPlane;

    /// <summary>
    /// 随机场景组， 进入某个场景的时候，该变量有效
    /// 进入该场景后，会随机出现场景组内任一一个，虽然没有做可能性的概率问题
    /// </summary>
    public int _randomSceneNodeGroup;

    /// <summary>
    /// Path objects that link to the neighbouring nodes above, below, left and right.
    /// </summary>
    public GameObject _upPath;
    public GameObject _downPath;
    public GameObject _leftPath;
    public GameObject _rightPath;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
