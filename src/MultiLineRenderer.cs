/*
 * Draws a set of separate straight segments, each on its own child object with a two-point
 * LineRenderer. Create makes the parent object and records width and color. AddLine adds the
 * children, and SetLayer and Clear act on them.
 */
using UnityEngine;
using System.Collections.Generic;
public class MultiLineRenderer : MonoBehaviour {
    /// <summary>
    /// Created on the first Create call and given to the lines of all instances unless SetMaterial
    /// replaces it.
    /// </summary>
    static Material s_material;
    float _startSize;
    float _endSize;
    Color _color;

    public static MultiLineRenderer Create(Transform parent, float startSize, float endSize, Color color)
    {
        GameObject gameOj = new GameObject("Line");
        gameOj.transform.SetParent(parent);

        MultiLineRenderer renderer = gameOj.AddComponent<MultiLineRenderer>();
        renderer._startSize = startSize;
        renderer._endSize = endSize;
        renderer._color = color;

        if(s_material == null)
        {
            s_material = new Material(Shader.Find("Sprites/Default"));
        }
        

        renderer._material = s_material;
        return renderer;
    }

    public static MultiLineRenderer Create(Transform parent, List<Vector3> position, float startSize, float endSize, Color color)
    {
        MultiLineRenderer renderer = Create(parent, startSize, endSize, color);
        // Points are used in pairs, so points 0 and 1 form the first segment and points 2 and 3
        // the second.
        for (int i = 0; i != position.Count; i += 2)
        {
            renderer.AddLine(position[i], position[i + 1]);
        }
        return renderer;
    }
    int _count;
    public void AddLine(Vector3 start, Vector3 end)
    {
        // Children are named by a running counter that Clear does not reset.
        GameObject go = new GameObject(_count.ToString());
        LineRenderer lr = go.AddComponent<LineRenderer>();
        
        lr.material = _material;
        lr.SetVertexCount(2);
        lr.SetWidth(_startSize, _endSize);
        lr.SetPosition(0, start);
        lr.SetPosition(1, end);
        lr.SetColors(_color, _color);
        // Positions are read in the child's local space.
        lr.useWorldSpace = false;
        go.transform.SetParent(this.transform);
        _count++;
    }
    /// <summary>
    /// Applies the layer to this object and its direct children only.
    /// </summary>
    public void SetLayer(int layer)
    {
        this.gameObject.layer = layer;
        for (int i = transform.childCount-1; i >= 0 ; --i)
        {
            Transform trans = transform.GetChild(i);
            trans.gameObject.layer = layer;
        }
    }
    public void Clear()
    {
        for (int i = transform.childCount - 1; i >= 0; --i)
        {
            Transform trans = transform.GetChild(i);
            DestroyObject(trans.gameObject);
        }
    }

    Material _material;
    /// <summary>
    /// Only lines added after this call use the new material; existing LineRenderers keep theirs.
    /// </summary>
    public void SetMaterial(Material mat)
    {
        _material = mat;
    }
}
