/*
 * Holds an inspector-set array of template items, each pairing an index ID, a storage kind, an
 * array flag and a DataList template.
 */
using UnityEngine;
using System;

public class GlobalGameData : MonoBehaviour
{
    [Serializable]
    public enum Store
    {
        Game,
        Scene,
        Local,
        Archive,
    }

    [Serializable]
    public class Item
    {
        public int _indexId;           // 索引ID
        public Store _store;           // 数据库方式
        public bool _isArray;          // 是否是表集合
        public DataList _template;     // 预设模板数据列表
    }

    public Item[] _templateItems;

}
