using UnityEngine;

/// <summary>
/// 连线
/// Redraws the link lines of the LinkSystem on its object: walking the columns from the root to the
/// right, each column's selected point is joined to the next column's, as HeroGenius.RefurbishLine
/// does for the talent rows.
/// </summary>
public class ActLink : MonoBehaviour
{
    public void RefurbishLine()
    {
        LinkSystem linkSystem = GetComponent<LinkSystem>();
        if (linkSystem == null)
        {
            return;
        }
        SelectMenuItem item = linkSystem._root;
        while (item != null && item._right != null)
        {
            linkSystem.DrawLine(item, item._right, true);
            item = item._right;
        }
    }
}
