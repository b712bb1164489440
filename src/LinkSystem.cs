/*
 * Builds a horizontal row of menu columns from column data and draws connecting lines between
 * their selected points. Create spawns one column prefab per entry, gives it its data through
 * LinkSystemColumn.Create, and chains the columns left and right for navigation. DrawLine takes
 * the selected point of two columns and adds a segment between them to the start column's
 * MultiLineRenderer. SendRefurbishEvent passes a refresh trigger to this object's UnityAI when one
 * is attached.
 */
using UnityEngine;

public class LinkSystem : SelectMenu2
{
    public GameObject _columnRes;
    public Transform _plane;
    public float _h_width;

    LinkSystemColumn[] _columns;
    /// <summary>
    /// Looks up a non-public instance method declared on SelectMenu2 by name, returning null when
    /// no such method exists.
    /// </summary>
    System.Reflection.MethodInfo GetBaseMethodInfo(string methodName)
    {
        System.Type t = typeof(SelectMenu2);
        System.Reflection.MethodInfo mI = t.GetMethod(methodName, 
            System.Reflection.BindingFlags.Instance
            | System.Reflection.BindingFlags.NonPublic);

        return mI;
    }

    void Awake()
    {

        // This Awake hides the base class's Awake, so the base one is called explicitly through
        // reflection to keep its setup running.
        GetBaseMethodInfo("Awake").Invoke(this, null);
    }
	
    public void Create(LinkSystemData.Column[] column)
    {
        
        CreateColumnUI(column);
    }

    public void SendRefurbishEvent()
    {
        var ai = GetComponent<UnityAI>();
        if(ai != null)
        {
            ai.Trigger(GameEnum.TriggerSource.Event,
                    ThreadDefine.TriggerSelect._选择菜单__刷新);
        }
    }

    /// <summary>
    /// Each column is placed _h_width further right in world space, so with _h_width 3 the column
    /// at index 2 sits at the plane's x plus 6. _root is filled only while empty, so the first
    /// spawned column becomes the menu root unless one was already set.
    /// </summary>
    void CreateColumnUI(LinkSystemData.Column[] column)
    {
        SelectMenuItem pre = null;
        float space = 0f;

        _columns = new LinkSystemColumn[column.Length];

        for (int i = 0; i != column.Length; i++)
        {
            space = _h_width * i;
            var item = Instantiate(_columnRes);
            
            item.name = i.ToString();
            item.transform.SetParent(_plane, true);
            item.transform.position = new Vector3(
                _plane.transform.position.x + space,
                _plane.transform.position.y,
                _plane.transform.position.z);

            if (_root == null)
            {
                _root = item.GetComponent<SelectMenuItem>();
            }

            var ls = item.GetComponent<LinkSystemColumn>();
            if(ls != null)
            {
                ls.Create(i, column[i]);
            }
            // The slot stays null when the prefab has no LinkSystemColumn.
            _columns[i] = ls;
            SelectMenuItem current = item.GetComponent<SelectMenuItem>();
            // Chains neighbours into a doubly linked row: the first column keeps a null _left, and
            // the last gets no _right here.
            current._left = pre;
            if(pre != null)
            {
                pre._right = current;
            }
            pre = current;
        }
        
    }
    
    public void DrawLine(LinkSystemColumn start, LinkSystemColumn end, bool clearLine)
    {
        LinkSystemPoint start_point = start.GetCurrntLinkSystemPoint();
        if (start_point == null)
        {
            return;
        }
        LinkSystemPoint end_point = end.GetCurrntLinkSystemPoint();
        if (end_point == null)
        {
            return;
        }
        BoxCollider startCollider = start_point.GetComponent<BoxCollider>();
        BoxCollider endCollider = end_point.GetComponent<BoxCollider>();

        if(startCollider == null || endCollider == null)
        {
            Debug.LogError("No BoxCollider");
        }

        // Without clearing, each call adds one more segment to the start column's line.
        if (clearLine)
        {
            start._line.Clear();
        }

        // Takes the vertical midpoint of each collider, so bounds starting at y 2 with height 4
        // give 4. The segment runs from the start collider's right edge to the end collider's left
        // edge.
        float sy = startCollider.bounds.min.y + startCollider.bounds.size.y * 0.5f;
        float ey = endCollider.bounds.min.y + endCollider.bounds.size.y * 0.5f;
        start._line.AddLine(
            new Vector3(startCollider.bounds.max.x, sy, start_point.transform.position.z),
            new Vector3(endCollider.bounds.min.x, ey, end_point.transform.position.z));

        var mrenderer = start._line.GetComponent<LineRenderer>();
        if(mrenderer != null)
        {
            mrenderer.sortingLayerName = start._lineLayerName;
        }
    }

    /// <summary>
    /// Overload for menu items, which does nothing unless both items carry a LinkSystemColumn.
    /// </summary>
    public void DrawLine(SelectMenuItem start, SelectMenuItem end,bool clearLine)
    {
        LinkSystemColumn start_item = start.GetComponent<LinkSystemColumn>();
        LinkSystemColumn end_item = end.GetComponent<LinkSystemColumn>();
        
        if(start_item != null && end_item != null)
        {
            DrawLine(start_item, end_item,clearLine);
        }
    }
}
