/*
 * Temporarily swaps a character for another body. CreatePlayerShapeshiftTrack instantiates the new
 * body in the host's scene and gives it the scene manager and the scene player's shared
 * unityAiAcetes. It then fires the host's Shapeshift trigger with 0 and deactivates the host.
 * Update hands control back through ResumeHost and fires the trigger with 1 once the stored end
 * time is reached.
 */
using UnityEngine;
public class PlayerShapeshiftTrack : ShapeshiftTrack
{
    public static PlayerShapeshiftTrack CreatePlayerShapeshiftTrack(UnityAI hostAi, GameObject newRes, float resumeTime)
    {
        // 在释放的时候 重置玩家信息到rolemanage
        PlayerShapeshiftTrack pst = hostAi.GetComponent<PlayerShapeshiftTrack>();
        // When the host already carries this component, the host used from here on is whatever
        // ResumeHost returns.
        if (pst != null)
        {
            hostAi = pst.ResumeHost();
        }

        // 创建出一个新对象来
        GameObject newBody = GameObject.Instantiate(newRes);
        newBody.transform.SetParent(hostAi.sceneNodeManage.mapNodeSceneCtrl.transform);

        // 给予继续往下的组件进行继续使用 
        PlayerShapeshiftTrack playerShift = newBody.AddComponent<PlayerShapeshiftTrack>();
        // 使用额外计算来模拟定时器.
        if (resumeTime == 0)
        {
            // An end time of 0 means the body has no time limit; Update then disables this
            // component.
            playerShift._resumeTimeEnd = 0;
        }
        else
        {
            // The end time is absolute scene time: host time 12.5 and resumeTime 5 give 17.5.
            playerShift._resumeTimeEnd = hostAi.sceneNodeTime + resumeTime;
        }
        playerShift._hostAi = hostAi;
        UnityAI unityAi = newBody.GetComponent<UnityAI>();
        if (unityAi)
        {
            unityAi.sceneNodeManage = hostAi.sceneNodeManage;
            unityAi.unityAiAcetes = hostAi.sceneNodeManage.scenePlayer.unityAiAcetes;
            unityAi.unityAiAcetes.unityAI = unityAi;
            // 只有玩家和npc角色设置控件
            SyncData(unityAi, hostAi);
        }
        
        // 先让之前的这个处理下
        hostAi.Trigger(GameEnum.TriggerSource.Shapeshift, ThreadDefine.Trigger.Shapeshift, 0);
        hostAi.gameObject.SetActive(false);
        return playerShift;
    }
    void Update()
    {
        if (_resumeTimeEnd == 0)
        {
            this.enabled = false;
            return;
        }
        UnityAI selfAi = GetComponent<UnityAI>();
        // Time comes from the body's own UnityAI, or from the host when the body has none.
        if (_resumeTimeEnd <= (selfAi ? selfAi : _hostAi).sceneNodeTime)
        {
            UnityAI backHost = ResumeHost();
            backHost.unityAiAcetes = backHost.sceneNodeManage.scenePlayer.unityAiAcetes;
            backHost.unityAiAcetes.unityAI = backHost;
            backHost.Trigger(GameEnum.TriggerSource.Shapeshift, ThreadDefine.Trigger.Shapeshift, 1);
        }
    }
}
