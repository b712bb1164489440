/*
 * Copies the color of the material in slot 0 onto the material of a prefab loaded from Resources.
 */
using UnityEngine;

public class UAiSpriteMaterialReplace : UnityAIEvent {
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        GameObject objBase = Resources.Load("base/FindSpriteMaterials") as GameObject;
        Material newMaterial = (UnityEngine.Object)parameter[0] as Material;

        SpriteRenderer render = objBase.GetComponent<SpriteRenderer>();

        // sharedMaterial is edited rather than an instance, so every renderer using that material
        // changes color.
        render.sharedMaterial.color = newMaterial.color;
        return UAiEventState.ExitEvent;
    }
}
