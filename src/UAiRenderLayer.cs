/*
 * Builds a layer handle from the first parameter's layer number and applies it to the AI's game
 * object, then exits.
 */
using UnityEngine;
/// <summary>
/// 设置模型到一层
/// </summary>
public class UAiRenderLayer : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int layer = (int)parameter[0];
        LayerHandle layerHandle = LayerManage.CreateLayerHandle(layer);

        layerHandle.SetLayer(unityAI.gameObject, true, true);

        return UAiEventState.ExitEvent;
    }
}
