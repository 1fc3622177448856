/*
 * Loads daily task rows from a JSON array into a list in source order and a dictionary keyed by
 * Id. A non-object element throws Luban.SerializationException. ResolveRef must be called after
 * construction to resolve every row against the Tables object, after which PostResolve runs.
 */
namespace cfg.Game
{
public partial class TBDailyTask
{
    readonly System.Collections.Generic.Dictionary<int, cfg.DailyTask> _dataMap;
    readonly System.Collections.Generic.List<cfg.DailyTask> _dataList;
    
    public TBDailyTask(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.DailyTask>();
        _dataList = new System.Collections.Generic.List<cfg.DailyTask>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.DailyTask _v;
            _v = cfg.DailyTask.DeserializeDailyTask(_ele);
            _dataList.Add(_v);
            // Duplicate Ids make Dictionary.Add throw ArgumentException.
            _dataMap.Add(_v.Id, _v);
        }
        PostInit();
    }

    /// <summary>
    /// The returned dictionary and list are the table's own instances, so mutating them changes
    /// lookups.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, cfg.DailyTask> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.DailyTask> DataList => _dataList;

    /// <summary>
    /// Returns null for an absent key; Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public cfg.DailyTask GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.DailyTask Get(int key) => _dataMap[key];
    public cfg.DailyTask this[int key] => _dataMap[key];

    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
        PostResolve();
    }

    partial void PostInit();
    partial void PostResolve();
}
}
