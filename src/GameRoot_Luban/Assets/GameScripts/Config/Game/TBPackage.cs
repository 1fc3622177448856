/*
 * Reads Package rows from a JSON array and keeps them in file order and in a dictionary by Id that
 * references the same objects. ResolveRef runs after construction and hands Tables to each row in
 * list order.
 */
using System.Collections.Generic;
using SimpleJSON;
using Luban;

namespace cfg.Game
{
public class TBPackage
{
    private readonly System.Collections.Generic.Dictionary<int, Package> _dataMap;
    private readonly System.Collections.Generic.List<Package> _dataList;
    
    public TBPackage(JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, Package>();
        _dataList = new System.Collections.Generic.List<Package>();
        foreach(JSONNode _ele in _buf.Children)
        {
            // A non-object element throws SerializationException.
            if(!_ele.IsObject) { throw new SerializationException(); }
            Package _v;
            _v = Package.DeserializePackage(_ele);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, Package> DataMap => _dataMap;
    public System.Collections.Generic.List<Package> DataList => _dataList;

    /// <summary>
    /// Returns null for an absent Id; Get and the indexer throw KeyNotFoundException instead.
    /// </summary>
    public Package GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Package Get(int key) => _dataMap[key];
    public Package this[int key] => _dataMap[key];

    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}
}
