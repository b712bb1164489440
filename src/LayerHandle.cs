/*
 * Carries a sorting layer name and a sorting order offset and applies them to the renderer found
 * on a GameObject or on each of its descendants. Objects carrying a LayerLock are skipped, except
 * through UserSetLayer, which bypasses the lock. Handles are made through Create; LayerManage does
 * this with the next order block of a layer.
 */
using UnityEngine;
/// <summary>
/// 层齐句柄
/// </summary>
public class LayerHandle
{
    private string _sortingLayerName;
    private int _sortingOrder;

    private LayerHandle() { }

    public string layerName {
        get { return _sortingLayerName; }
    }

    public int sortingOrder {
        get { return _sortingOrder; }
        set { _sortingOrder = value; }
    }

    public static LayerHandle Create(string sortingLayerName, int startOrder)
    {
        LayerHandle n = new LayerHandle();
        n._sortingLayerName = sortingLayerName;
        n._sortingOrder = startOrder;
        return n;
    }

    /// <summary>
    /// Renderers are tried in this order: SpriteRenderer, then ParticleSystem, then a TextMesh's
    /// renderer, then any Renderer. The offset is added to the existing order, so a sprite at order
    /// 3 under a handle with order 10000 ends at 10003. Without addSortingOrder, only the layer
    /// name changes.
    /// </summary>
    private void gameObjectSetLayer(GameObject g, bool addSortingOrder, bool checkLock)
    {
        if (checkLock)      // 受锁的不能被设值
        {
			if (g.GetComponent<LayerLock>() != null)
				return;
        }
		SpriteRenderer sr = g.GetComponent<SpriteRenderer>();
		if (sr != null)
        {
			sr.sortingLayerName = _sortingLayerName;
            if (addSortingOrder)
                sr.sortingOrder += _sortingOrder;
		}
		else
        {
			ParticleSystem ps = g.GetComponent<ParticleSystem>();
			if (ps)
            {
                // Particle systems get the layer name but never the order offset.
                Renderer pr = ps.GetComponent<Renderer>();
                pr.sortingLayerName = _sortingLayerName;
            }
			else
            {
                TextMesh tm = g.GetComponent<TextMesh>();
                if (tm != null)
                {
                    Renderer r = g.GetComponent<Renderer>();
                    r.sortingLayerName = _sortingLayerName;
                    if (addSortingOrder)
                        r.sortingOrder += _sortingOrder;
                }
                else
                {
                    Renderer r = g.GetComponent<Renderer>();
                    // Objects with no renderer at all are left untouched.
                    if (r != null)
                    {
                        r.sortingLayerName = _sortingLayerName;
                        if (addSortingOrder)
                            r.sortingOrder += _sortingOrder;
                    }
                }
            }
		}
    }

	public void SetLayer(GameObject g, bool child, bool addSortingOrder)
    {
        // With child set, only descendants are changed and g itself is not; the walk goes
        // depth-first through every level.
        if (child)
            setOrderLayerChild(_sortingOrder, g.transform, addSortingOrder);
        else
            gameObjectSetLayer(g, addSortingOrder, true);
    }

    public void SetLayer(GameObject g, bool addSortingOrder)
    {
        gameObjectSetLayer(g, addSortingOrder, true);
    }

    public void UserSetLayer(GameObject g, bool addSortingOrder)
    {
        gameObjectSetLayer(g, addSortingOrder, false);
    }
    
    
    void setOrderLayerChild(int sortingOrder, Transform transform, bool addSortingOrder)
    {
        for (int i=0; i!= transform.childCount; i++)
        {
            Transform curt = transform.GetChild(i);
            gameObjectSetLayer(curt.gameObject, addSortingOrder, true);
            if (transform.GetChild(i).childCount > 0)
            {
                setOrderLayerChild(sortingOrder, transform.GetChild(i).transform, addSortingOrder);
            }
        }
    }
}
