/*
 * Instantiates the HP UI prefab from parameter 3 and parents it to a fight-UI slot chosen by
 * parameter 4, or to the transform in parameter 1. Parameter 0 selects RectTransform handling for
 * canvas UI. The new object's UiHpLink, if present, is then linked with the parameters, the AI,
 * the parent and the offset from parameter 2.
 */
using UnityEngine;
using System;

//---------------------------------------------------
// 生成血条
//---------------------------------------------------
public class UAiHpUi : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        if(unityAI.sceneNodeManage.fightUiAi==null)
        {
            return UAiEventState.ExitEvent;
        }
        bool uiType = (bool)parameter[0];
        UnityEngine.Object parent = (UnityEngine.Object)parameter[1];
        Vector3 offset = (Vector3)parameter[2];

        GameObject objPrefab = (UnityEngine.Object)parameter[3] as GameObject;
        if(objPrefab==null)
        {
            return UAiEventState.ExitEvent;
        }

        GameObject obj = UnityEngine.Object.Instantiate(objPrefab) as GameObject;
        Transform pareTransform;

        FightUi fightUi = unityAI.sceneNodeManage.fightUiAi;
        if (fightUi == null)
            return UAiEventState.ExitEvent;

        int index = (int)parameter[4];
        // Index 0 uses hpUiPos; 1 and 2 both use bossHpPos; any other value uses parameter 1 cast
        // to Transform, which is null if it is not one.
        switch (index)
        {
            case 0:
                pareTransform = fightUi.hpUiPos;
                break;
            case 1:
                pareTransform = fightUi.bossHpPos;
                break;
            case 2:
                pareTransform = fightUi.bossHpPos;
                break;
            default:
                pareTransform = parent as Transform;
                break;
        }

        if (uiType)
        {
            // SetParent with its default of keeping world position would recompute the anchors and
            // offsets. Saving them first and restoring them afterwards keeps the prefab's authored
            // layout relative to the new parent.
            RectTransform rect = obj.GetComponent<RectTransform>();
            Vector2 aniP = rect.anchoredPosition;
            Vector2 aniMax = rect.anchorMax;
            Vector2 aniMin = rect.anchorMin;
            Vector2 maxRt = rect.offsetMax;
            Vector2 minRt = rect.offsetMin;
            Vector2 pivot = rect.pivot;
            Vector3 scale = rect.localScale;
            Vector2 sizeDelta = rect.sizeDelta;


            obj.GetComponent<RectTransform>().SetParent(pareTransform.GetComponent<RectTransform>());

            rect.anchoredPosition = aniP;
            rect.anchorMax = aniMax;
            rect.anchorMin = aniMin;
            rect.offsetMax = maxRt;
            rect.offsetMin = minRt;
            rect.pivot = pivot;
            rect.localScale = scale;
            rect.sizeDelta = sizeDelta;
        }
        else
        {
            obj.transform.SetParent(pareTransform);
        }
        // With no explicit parent, UiHpLink receives the chosen slot itself, as a RectTransform
        // for UI and as a plain Transform otherwise.
        if (parent == null)
        {
            if (uiType)
            {
                parent = pareTransform.GetComponent<RectTransform>();
            }
            else
            {
                parent = pareTransform;
            }
        }

        UiHpLink link = obj.GetComponent<UiHpLink>();
        if(link!=null)
        {
            link.Link(parameter, unityAI, uiType, parent, offset);
        }
        return UAiEventState.ExitEvent;
    }
}
