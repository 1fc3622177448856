/*
 * Reads Stage rows from a JSON array and stores each one twice: in DataList by position and in
 * DataMap by Id. Rows must be built first; ResolveRef then walks the list in file order and passes
 * Tables to each.
 */
using System.Collections.Generic;
using SimpleJSON;
using Luban;

namespace cfg.Battle
{
public class TBStage
{
    private readonly System.Collections.Generic.Dictionary<int, Stage> _dataMap;
    private readonly System.Collections.Generic.List<Stage> _dataList;
    
    public TBStage(JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, Stage>();
        _dataList = new System.Collections.Generic.List<Stage>();
        foreach(JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new SerializationException(); }
            Stage _v;
            _v = Stage.DeserializeStage(_ele);
            _dataList.Add(_v);
            // A duplicate Id throws ArgumentException and aborts the constructor.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, Stage> DataMap => _dataMap;
    public System.Collections.Generic.List<Stage> DataList => _dataList;

    /// <summary>
    /// Null on a miss; Get and this[] throw KeyNotFoundException instead.
    /// </summary>
    public Stage GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Stage Get(int key) => _dataMap[key];
    public Stage this[int key] => _dataMap[key];

    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}
}
