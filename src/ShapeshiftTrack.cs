/*
 * Swaps a UnityAI host for a newly instantiated form and can swap it back. The four-argument
 * Create first resumes the host if it is itself a tracked form, so the new form always points at
 * the original body. It then instantiates the prefab under the scene controller, adds a
 * ShapeshiftTrack holding the host and an end time, copies shared data with SyncData, and destroys
 * or hides the host. Update calls ResumeHost once sceneNodeTime reaches the end time. ResumeHost
 * copies data back, reactivates the host, fires the Shapeshift trigger and destroys the form. The
 * two-argument Create only clones and syncs, with no tracking.
 */
using UnityEngine;

public class ShapeshiftTrack : SceneNodeMonoBehaviour {
	public UnityAI _hostAi;//主体
	public float _resumeTimeEnd;//回归时间

	void Update () {
		// An end time of zero means no timed return, so the component switches itself off and the
		// form stays until ResumeHost is called directly.
		if(_resumeTimeEnd == 0 )
		{
			this.enabled = false;
			return;
		}
		// Example: Create at sceneNodeTime 10 with resumeTime 5 stores 15 here, so the first
		// Update at time 15 or later resumes the host.
		if(_resumeTimeEnd <= sceneNodeTime)
		{
			ResumeHost();
		}
	}


    public static UnityAI Create(UnityAI hostAi, GameObject newRes)
    {

        GameObject newObj = Instantiate(newRes) as GameObject;
        if (newObj == null)
        {
            return null;
        }
        newObj.SetActive(true);
        newObj.transform.SetParent(hostAi.sceneNodeManage.mapNodeSceneCtrl.transform);
        UnityAI unityAi = newObj.GetComponent<UnityAI>();
        unityAi.transform.SetParent(hostAi.sceneNodeManage.mapNodeSceneCtrl.transform);
        if (unityAi)
        {
            unityAi.sceneNodeManage = hostAi.sceneNodeManage;
            SyncData(unityAi, hostAi);
        }
        return unityAi;
    }

	public static ShapeshiftTrack Create(UnityAI hostAi , GameObject newRes , bool notResume ,float resumeTime)
	{
		//将上一个转化体回归本体unity坐标系
		ShapeshiftTrack tOldST = hostAi.GetComponent<ShapeshiftTrack>();
		if(tOldST != null)
		{
			// ResumeHost returns the original host, so the new form is tied to that host instead
			// of to the previous form.
			hostAi = tOldST.ResumeHost();
		}

		//创建新的转化体
		GameObject newObj = Instantiate(newRes) as GameObject;
		newObj.SetActive(true);
        newObj.transform.SetParent(hostAi.sceneNodeManage.mapNodeSceneCtrl.transform);
		ShapeshiftTrack st = newObj.AddComponent<ShapeshiftTrack>();
		if(resumeTime == 0)
		{
			st._resumeTimeEnd = 0;
		}
		else
		{
			st._resumeTimeEnd = hostAi.sceneNodeTime + resumeTime;
		}
		st._hostAi = hostAi;
		UnityAI newUnityAi = newObj.GetComponent<UnityAI>();
		if(newUnityAi)
		{
			//同步场景逻辑
			newUnityAi.sceneNodeManage = hostAi.sceneNodeManage;

			//同步数据
			SyncData(newUnityAi , hostAi);
		}

		if(notResume)
		{
			// With notResume the host is destroyed outright. Otherwise it is only deactivated, so
			// ResumeHost can turn it back on.
			Destroy(hostAi.gameObject);
		}
		else
		{
			hostAi.gameObject.SetActive(false);
		}


		return st;
	}

	public static void SyncData(UnityAI dst , UnityAI src)
	{
		// Both bodies share one UnityAiAcetes instance. Setting its unityAI moves registered
		// ExistTrack entries from the old body to dst.
		dst.unityAiAcetes = src.unityAiAcetes;
        dst.unityAiAcetes.unityAI = dst;
		dst.face = src.face;

		dst.maxHP = src.maxHP;
		dst.HP = src.HP;
	}


	public UnityAI ResumeHost()
	{
		UnityAI tResUAi = gameObject.GetComponent<UnityAI>();
		SyncData(_hostAi , tResUAi);
		_hostAi.gameObject.SetActive(true);

		_hostAi.Trigger(GameEnum.TriggerSource.Shapeshift , ThreadDefine.Trigger.Shapeshift , 1 , null);

		UnityAI tResult = _hostAi;
		Destroy(gameObject);
		return tResult;
	}
}
