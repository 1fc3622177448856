/*
 * Holds the Foundation rows of one JSON array, both in file order and by Id. The constructor
 * parses every element, and ResolveRef then passes the Tables object to each row in that same
 * order.
 */
using System.Collections.Generic;
using SimpleJSON;
using Luban;

namespace cfg.Battle
{
public class TBFoundation
{
    /// <summary>
    /// Keyed by Id. Add in the constructor throws ArgumentException when two rows share an Id, so
    /// Ids must be unique.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<int, Foundation> _dataMap;
    private readonly System.Collections.Generic.List<Foundation> _dataList;
    
    public TBFoundation(JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, Foundation>();
        _dataList = new System.Collections.Generic.List<Foundation>();
        foreach(JSONNode _ele in _buf.Children)
        {
            // Any child that is not a JSON object, such as a bare number, aborts the whole load.
            if(!_ele.IsObject) { throw new SerializationException(); }
            Foundation _v;
            _v = Foundation.DeserializeFoundation(_ele);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, Foundation> DataMap => _dataMap;
    public System.Collections.Generic.List<Foundation> DataList => _dataList;

    /// <summary>
    /// Returns null for an absent Id, whereas Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public Foundation GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Foundation Get(int key) => _dataMap[key];
    public Foundation this[int key] => _dataMap[key];

    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}
}
