/*
 * Loads cumulative daily login rows from a JSON array. Each row is stored in a list that keeps
 * source order and in a dictionary keyed by Id. A non-object element throws
 * Luban.SerializationException. ResolveRef is the later pass that resolves every row against the
 * Tables object before PostResolve.
 */
namespace cfg.Game
{
public partial class TBDailyLoginCumulative
{
    readonly System.Collections.Generic.Dictionary<int, cfg.DailyLoginCumulative> _dataMap;
    readonly System.Collections.Generic.List<cfg.DailyLoginCumulative> _dataList;
    
    public TBDailyLoginCumulative(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.DailyLoginCumulative>();
        _dataList = new System.Collections.Generic.List<cfg.DailyLoginCumulative>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.DailyLoginCumulative _v;
            _v = cfg.DailyLoginCumulative.DeserializeDailyLoginCumulative(_ele);
            _dataList.Add(_v);
            // A repeated Id makes Dictionary.Add throw ArgumentException, so loading fails on
            // duplicates.
            _dataMap.Add(_v.Id, _v);
        }
        PostInit();
    }

    /// <summary>
    /// Returns the same dictionary instance the table uses internally, not a copy.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, cfg.DailyLoginCumulative> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.DailyLoginCumulative> DataList => _dataList;

    /// <summary>
    /// Null is returned for a missing key, whereas Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public cfg.DailyLoginCumulative GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.DailyLoginCumulative Get(int key) => _dataMap[key];
    public cfg.DailyLoginCumulative this[int key] => _dataMap[key];

    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            // Rows are resolved one by one in list order.
            _v.ResolveRef(tables);
        }
        PostResolve();
    }

    partial void PostInit();
    partial void PostResolve();
}
}
