/*
 * Gives scene objects their SceneManage, found from their place in the hierarchy, and derives
 * time, pause state and the effect node from it. Objects marked as UI use real time instead.
 */
using UnityEngine;

/// <summary>
/// 场景包含的必要时间基 
/// 注册到sceneNodeManage
/// </summary>
public class SceneNodeMonoBehaviour : MonoBehaviour {
    SceneManage s_sceneNode;
    Transform _effectNode;
    public bool _isUI;
    public SceneManage sceneNodeManage
    {
        get
        {
            // The lookup runs on first access and the result is cached; a null result is looked up
            // again next time.
            if (s_sceneNode == null)
            {
                s_sceneNode = MapNodeSceneCtrl.FindParentSceneManage(this.transform);
            }
            
            return s_sceneNode;
        }
		set
		{
			s_sceneNode = value;
		}
    }
    public float sceneNodeTime
    {
        get
        {
            if (!_isUI)
            {
                //得到时间在时间节点上取
                return sceneNodeManage.sceneNodeTime;
            }
            // Real time ignores Time.timeScale, so UI timing keeps running while the scene is
            // paused.
            return Time.realtimeSinceStartup;
        }
    }
    /// <summary>
    /// 这里管理暂停操作、这个麻烦事应该早点设计
    /// </summary>
    public bool sceneNodePause
    {
        get
        {
            return sceneNodeManage.pause;
        }
        set
        {
            // timeScale is global, so pausing here stops scaled time for the whole game, not only
            // this scene.
            if (value == true)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
            sceneNodeManage.pause = value;
        }
    }


    public bool IsUI
    {
        get { return _isUI; }
        set { _isUI = value; }
    }

    public Transform effectNode
    {
        get 
        {
            return sceneNodeManage.mapNodeSceneCtrl.effectNode;
        }
    }
}
