/*
 * Wraps a MapNodeSceneCtrl so callers can reach its player, camera, time, UI and transform through
 * one handle, getting null or 0 when no controller is present. replace swaps the controller in
 * place. The pause flag is static, so all instances share it.
 */
using UnityEngine;

public class SceneManage
{
    public static bool s_gamePush;

	public int actionDrop;
	ObjectRelating<MapNodeSceneCtrl> _this;
	public static SceneManage Create(MapNodeSceneCtrl m)
	{
		SceneManage sr = new SceneManage ();
		sr._this = ObjectRelating<MapNodeSceneCtrl>.Create(m);
		return sr;
	}
	public MapNodeSceneCtrl mapNodeSceneCtrl
	{
		get
		{
			return _this.Relating;
		}
	}
	public UnityAI scenePlayer
	{
		get
		{
			if(mapNodeSceneCtrl != null)
			{
				return mapNodeSceneCtrl.scenePlayer;
			}
			return null;
		}
		set
		{
			if(mapNodeSceneCtrl)
			{
				mapNodeSceneCtrl.scenePlayer = value;
			}
		}
	}
	public float sceneNodeTime
	{
		get
		{
			if(_this.Relating != null)
			{
				return _this.Relating.sceneNodeTime;
			}
			return 0;
		}
	}
	public UnityAI sceneCamera
	{
		get
		{
			if(_this.Relating != null)
			{
				return _this.Relating.sceneCamera;
			}
			return null;
		}
		set
		{
			if(_this.Relating != null)
			{
				_this.Relating.sceneCamera = value;
			}
		}
	}
	public FightUi fightUiAi
	{
		get
		{
			if(_this.Relating != null)
			{
				return _this.Relating.fightUiAi;
			}
			return null;
		}
	}
	public void replace(MapNodeSceneCtrl m)
	{
		// Passing null makes Relating return the controller given to Create again.
		_this.Relating = m;
	}
	public Transform transform
	{
		get
		{
			if(_this.Relating != null)
			{
				return _this.Relating.transform;
			}
			return null;
		}
	}

    public void StopSceneNode(bool stop)
    {
        if(_this.Relating!=null)
        {
            _this.Relating.StopSceneNode(stop);
        }
    }

    public bool pause
    {
        get
        {
            return s_gamePush;
        }
        set
        {
            s_gamePush = value;
        }
    }
}
