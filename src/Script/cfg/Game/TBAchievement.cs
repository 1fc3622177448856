/*
 * Loads the achievement table from a JSON array. Each element becomes a row that is kept both in a
 * list, in source order, and in a dictionary keyed by the row's Id. Lookups go through the
 * dictionary. ResolveRef is a second pass after construction that lets every row resolve its
 * references against the Tables object.
 */
namespace cfg.Game
{
public partial class TBAchievement
{
    readonly System.Collections.Generic.Dictionary<int, cfg.Achievement> _dataMap;
    readonly System.Collections.Generic.List<cfg.Achievement> _dataList;
    
    public TBAchievement(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.Achievement>();
        _dataList = new System.Collections.Generic.List<cfg.Achievement>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.Achievement _v;
            _v = cfg.Achievement.DeserializeAchievement(_ele);
            _dataList.Add(_v);
            // Dictionary.Add throws ArgumentException on a duplicate Id, so two rows that share an
            // id stop the load.
            _dataMap.Add(_v.Id, _v);
        }
        PostInit();
    }

    /// <summary>
    /// Returns the internal dictionary itself, so any change made through it changes the table.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, cfg.Achievement> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.Achievement> DataList => _dataList;

    /// <summary>
    /// Returns null for a missing key, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public cfg.Achievement GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.Achievement Get(int key) => _dataMap[key];
    public cfg.Achievement this[int key] => _dataMap[key];

    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            // Rows are resolved in source order before PostResolve runs.
            _v.ResolveRef(tables);
        }
        PostResolve();
    }

    partial void PostInit();
    partial void PostResolve();
}
}
