/*
 * Loads render layer info from a Resources prefab on first use and hands out LayerHandles for a
 * layer SID. Each layer keeps a counter that advances by ObjectSize per handle, so objects created
 * one after another get separate order blocks.
 */
using UnityEngine;

public class LayerManage
{
    public struct LayerOrder
    {
        public string layerName;
        public int start;
        public int end;
        public int current;
    }

    private const int ObjectSize = 100;
    private const int LayerSize = 2000;
    private const int StartLayer = 1000;
    private const int CurrentLayer = 10000;
    private const int EndLayer = 32000;

    private static LayerManage s_LayerManage;

    public GameStruct.RenderLayerInfo[] _layerInfoArray;
    public LayerOrder[] _layerOrders;

    public LayerManage()
    {
    }

    private static LayerManage CreateLayerManage()
    {
        LayerManage n = new LayerManage();
        GameObject g = Resources.Load("data/LayerManageData") as GameObject;
        // The prefab at this path is required, because the layer arrays below are sized from its
        // info array.
        if (g != null)
            n._layerInfoArray = g.GetComponent<LayerManageData>()._layerInfoArray;
        n._layerOrders = new LayerOrder[n._layerInfoArray.Length];

        for (int i = 0; i != n._layerInfoArray.Length; i++)
        {
            n._layerOrders[i].layerName = n._layerInfoArray[i]._engineLayerName;
            n._layerOrders[i].start = StartLayer;
            n._layerOrders[i].current = CurrentLayer;
            n._layerOrders[i].end = EndLayer;
        }
            
        return n;
    }

    private static LayerManage layerManage
    {
        get {
            if (s_LayerManage == null)
                s_LayerManage = CreateLayerManage();
            return s_LayerManage;
        }
    }

    public static LayerHandle CreateLayerHandle(int layerSid)
    {
        for (int i = 0; i != layerManage._layerInfoArray.Length; i++)
        {
            if (layerManage._layerInfoArray[i]._sid == layerSid)
            {
                // Example: counters start at 10000, so handles get 10000, 10100 and so on up to
                // 31900. The step after that reaches 32000, meets the end check and wraps back to
                // 1000.
                int layerOrder = layerManage._layerOrders[i].current;
                layerManage._layerOrders[i].current += ObjectSize;
                if (layerManage._layerOrders[i].current > EndLayer)
                {
                    layerManage._layerOrders[i].current = StartLayer;
                }

                if (layerManage._layerOrders[i].current >= layerManage._layerOrders[i].end)
                {
                    layerManage._layerOrders[i].current = layerManage._layerOrders[i].start;
                }

                return LayerHandle.Create(layerManage._layerOrders[i].layerName, layerOrder);
            }
        }
        // An unknown SID gets the "Default" layer at order 0 and advances no counter.
        return LayerHandle.Create("Default", 0);
    }
}
