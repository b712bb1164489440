/*
 * Builds one vertical column of selectable points and sends focus and other events to the selected
 * point. Create stores the index and data, spawns one point prefab per row spaced _row_hight
 * downward, chains the points up and down, and only then runs the base SelectMenu2 Awake. Awake
 * creates the MultiLineRenderer that LinkSystem.DrawLine fills with segments starting from this
 * column. The event methods go to the selected item's UnityAI and are skipped when there is no
 * selection or no UnityAI.
 */
using UnityEngine;

public class LinkSystemColumn : SelectMenu2
{
    public GameObject _pointRes;
    public Transform _plane;
    public float _row_hight;
    [HideInInspector]
    public MultiLineRenderer _line;
    public float _lineSize;
    public Material _lineMaterial;
    public string _lineLayerName = "Default";
    int _columnIndex;
    LinkSystemData.Column _currentColumn;

    /// <summary>
    /// Finds a non-public instance method declared on SelectMenu2, or returns null if none matches.
    /// </summary>
    System.Reflection.MethodInfo GetBaseMethodInfo(string methodName)
    {
        System.Type t = typeof(SelectMenu2);
        System.Reflection.MethodInfo mI = t.GetMethod(methodName,
            System.Reflection.BindingFlags.Instance
            | System.Reflection.BindingFlags.NonPublic);

        return mI;
    }
    public int columnIndex
    {
        get { return _columnIndex; }
    }
    void Awake()
    {

        // The line is created when the object is instantiated, before Create runs, with both
        // widths set to _lineSize and an opaque white colour.
        _line = MultiLineRenderer.Create(transform, _lineSize, _lineSize, new Color(1, 1, 1, 1));
        _line.SetMaterial(_lineMaterial);
    }
    public LinkSystemData.Column columnData
    {
        get { return _currentColumn; }
        // Assignments are ignored, because the data is set only through Create.
        set { }
    }
    public void Create(int columnIndex, LinkSystemData.Column column)
    {
        _columnIndex = columnIndex;
        _currentColumn = column;
        CreateColumnUI(column);
        // The base Awake is held back until the rows are built, so _root already refers to the
        // first row when it runs.
        GetBaseMethodInfo("Awake").Invoke(this, null);
    }

    /// <summary>
    /// Returns the LinkSystemPoint on the selected item, or null when nothing is selected or the
    /// item has no LinkSystemPoint.
    /// </summary>
    public LinkSystemPoint GetCurrntLinkSystemPoint()
    {
        SelectMenuItem ic = current;
        if (ic != null)
        {
            var eo = ic.GetComponent<LinkSystemPoint>();
            return eo;
        }

        return null;
    }


    void CreateColumnUI(LinkSystemData.Column column)
    {
        SelectMenuItem pre = null;
        float space = 0f;
        // A column with no row array builds nothing and leaves _root unset.
        if (column.row == null)
        {
            return;
        }
        for (int i = 0; i != column.row.Length; i++)
        {
            // Rows go downward, so with _row_hight 2 the row at index 3 is placed 6 below the
            // plane's y.
            space = _row_hight * i;
            var item = Instantiate(_pointRes);
            item.transform.SetParent(_plane, false);
            // This world position overrides wherever the parent change above left the item.
            item.transform.position = new Vector3(
                _plane.transform.position.x,
                _plane.transform.position.y - space,
                _plane.transform.position.z);

            if (_root == null)
            {
                _root = item.GetComponent<SelectMenuItem>();
            }

            SelectMenuItem current = item.GetComponent<SelectMenuItem>();
            // Links the items into a vertical chain in which the top item keeps a null _up.
            current._up = pre;
            if (pre != null)
            {
                pre._down = current;
            }
            pre = current;

            var ls = current.GetComponent<LinkSystemPoint>();
            if (ls != null)
            {
                ls.Create(i, column.row[i]);
            }

            // Each new point receives the initialisation trigger right after it gets its row data.
            var ai = current.GetComponent<UnityAI>();
            if (ai != null)
            {
                ai.Trigger(GameEnum.TriggerSource.Event,
                    ThreadDefine.TriggerSelect._选择菜单__初始化事件);
            }
        }
    }

    public void FocusLeaveEvent()
    {
        if (current != null)
        {
            UnityAI ai = current.GetComponent<UnityAI>();
            if (ai != null)
            {

                current.GetComponent<UnityAI>().Trigger(
                GameEnum.TriggerSource.Event,
                ThreadDefine.TriggerSelect._选择菜单__焦点离开);
            }
        }
    }

    public void FocusEnterEvent()
    {
        if (current != null)
        {
            UnityAI ai = current.GetComponent<UnityAI>();
            if (ai != null)
            {
                current.GetComponent<UnityAI>().Trigger(
                GameEnum.TriggerSource.Event,
                ThreadDefine.TriggerSelect._选择菜单__焦点进入);
            }
        }
    }

    public void SendsEventToPoint(ThreadDefine.TriggerSelect e)
    {
        if(current != null)
        {
            UnityAI ai = current.GetComponent<UnityAI>();
            if(ai != null)
            {
                current.GetComponent<UnityAI>().Trigger(
                GameEnum.TriggerSource.Event,
                    e);
            }
        }
    }

    /// <summary>
    /// Walks up from this object, itself included, and returns the first LinkSystem found, or null
    /// once it passes the hierarchy root.
    /// </summary>
    public LinkSystem GetParentLinkSystem()
    {
        for (Transform obj = transform;
            obj != null; obj = obj.transform.parent)
        {
            var eo = obj.GetComponent<LinkSystem>();
            if (eo != null)
            {
                return eo;
            }
        }

        return null;
    }

}
