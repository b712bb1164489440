/*
 * Holds one row's index and data inside a column and finds its enclosing column and LinkSystem by
 * walking up the transform hierarchy. RefurbishLine uses that walk to reach the ActLink beside the
 * LinkSystem and asks it to redraw.
 */
using UnityEngine;

public class LinkSystemPoint : MonoBehaviour
{
    LinkSystemData.Point _currntPoint;
    int _index;
	void Start ()
    {
        
	}
	

    public LinkSystemData.Point pointData
    {
        get { return _currntPoint; }
        set { }
    }

    public int index
    {
        get { return _index; }
        set { }
    }
    /// <summary>
    /// This is the only place the index and point data are set, since the pointData and index
    /// setters discard their values.
    /// </summary>
    public void Create(int index, LinkSystemData.Point point)
    {
        _index = index;
        _currntPoint = point;
    }

    public LinkSystem GetParentLinkSystem()
    {
        // Checks this object first and then each ancestor, returning null if none carries a
        // LinkSystem.
        for (Transform obj = transform; obj != null; obj = obj.parent)
        {
            var eo = obj.GetComponent<LinkSystem>();
            if (eo != null)
            {
                return eo;
            }
        }

        return null;
    }

    public LinkSystemColumn GetParentLinkSystemColumn()
    {
        for (Transform obj = transform;
            obj != null; obj = obj.transform.parent)
        {
            var eo = obj.GetComponent<LinkSystemColumn>();
            if (eo != null)
            {
                return eo;
            }
        }

        return null;
    }

    public void RefurbishLine()
    {
        // Nothing happens unless both a parent column and a LinkSystem above it are found.
        var column = GetParentLinkSystemColumn();
        if( column != null)
        {
            var link = column.GetParentLinkSystem();
            if(link != null)
            {
                var actlink = link.GetComponent<ActLink>();
                actlink.RefurbishLine();
            }
        }
    }

    
}
