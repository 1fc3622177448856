/*
 * Loads Monster rows from a JSON array into a list in file order plus a lookup by Id, then lets
 * ResolveRef hand the shared Tables to every row. A missing Id gives null through GetOrDefault but
 * throws through Get or the indexer.
 */
using System.Collections.Generic;
using SimpleJSON;
using Luban;

namespace cfg.Battle
{
public class TBMonster
{
    private readonly System.Collections.Generic.Dictionary<int, Monster> _dataMap;
    private readonly System.Collections.Generic.List<Monster> _dataList;
    
    public TBMonster(JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, Monster>();
        _dataList = new System.Collections.Generic.List<Monster>();
        foreach(JSONNode _ele in _buf.Children)
        {
            // A non-object element stops construction with SerializationException, so no partial
            // table is returned.
            if(!_ele.IsObject) { throw new SerializationException(); }
            Monster _v;
            _v = Monster.DeserializeMonster(_ele);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated Id, so two rows with Id 3 fail the load instead
            // of one replacing the other.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, Monster> DataMap => _dataMap;
    public System.Collections.Generic.List<Monster> DataList => _dataList;

    public Monster GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Monster Get(int key) => _dataMap[key];
    public Monster this[int key] => _dataMap[key];

    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}
}
