/*
 * Holds TreasureCollection rows parsed from a JSON array, in a file-ordered list and an Id-keyed
 * dictionary that share the same objects. Construction must finish before ResolveRef, which passes
 * Tables to each row in list order.
 */
using System.Collections.Generic;
using SimpleJSON;
using Luban;

namespace cfg.Game
{
public class TBTreasureCollection
{
    private readonly System.Collections.Generic.Dictionary<int, TreasureCollection> _dataMap;
    private readonly System.Collections.Generic.List<TreasureCollection> _dataList;
    
    public TBTreasureCollection(JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, TreasureCollection>();
        _dataList = new System.Collections.Generic.List<TreasureCollection>();
        foreach(JSONNode _ele in _buf.Children)
        {
            // A non-object element throws SerializationException and no table is built.
            if(!_ele.IsObject) { throw new SerializationException(); }
            TreasureCollection _v;
            _v = TreasureCollection.DeserializeTreasureCollection(_ele);
            _dataList.Add(_v);
            // Add rejects a repeated Id with ArgumentException.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, TreasureCollection> DataMap => _dataMap;
    public System.Collections.Generic.List<TreasureCollection> DataList => _dataList;

    /// <summary>
    /// Null for a missing Id; Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public TreasureCollection GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public TreasureCollection Get(int key) => _dataMap[key];
    public TreasureCollection this[int key] => _dataMap[key];

    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}
}
