/*
 * Serializable column and point structs that carry the row layout and arbitrary payload objects
 * for a LinkSystem.
 */
using UnityEngine;

public class LinkSystemData : MonoBehaviour
{
    [System.Serializable]
    public struct Point
    {
        public object _rowObj;
        public object _userObj;
    }
    [System.Serializable]
    public struct Column
    {
        public Point[] row;
        public object _columnObj;
        public object _userObj;
    }
    
}
