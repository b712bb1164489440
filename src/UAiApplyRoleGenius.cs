/*
 * Looks up hero genius data by the upper-cased, hashed sid in parameter 0. When data is found, it
 * adds a RoleGenius to the AI, applies the saved hero attribute and publishes the component as
 * GameRuntime's playerGenius.
 */
using UnityEngine;

public class UAiApplyRoleGenius : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        string sid = (string)parameter[0];
        int nameSid = Animator.StringToHash(sid.ToUpper());

        HeroGeniusData.EditorHeroGenius geniusDate = HeroGeniusData.GetHeroGeniusForHeroNameSid(nameSid);
        if (geniusDate != null)
        {
            GameDataSave.HeroAttribute attribute = GameDataSave.currPlayerData.GetHeroAttributeForSid(nameSid);
            // Each run adds another component, and playerGenius then points at the newest one.
            RoleGenius roleGenius = unityAI.gameObject.AddComponent<RoleGenius>();
            GameRuntime.Instance.playerGenius = roleGenius;
            roleGenius.Apply(attribute);
        }

        return UAiEventState.ExitEvent;
    }

}
