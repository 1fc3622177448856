/*
 * Loads daily login rows from a JSON array into a source-ordered list and an Id-keyed dictionary.
 * Any element that is not a JSON object aborts loading with Luban.SerializationException.
 * ResolveRef runs after construction, resolving each row against the Tables object, and then runs
 * PostResolve.
 */
namespace cfg.Game
{
public partial class TBDailyLogin
{
    readonly System.Collections.Generic.Dictionary<int, cfg.DailyLogin> _dataMap;
    readonly System.Collections.Generic.List<cfg.DailyLogin> _dataList;
    
    public TBDailyLogin(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.DailyLogin>();
        _dataList = new System.Collections.Generic.List<cfg.DailyLogin>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.DailyLogin _v;
            _v = cfg.DailyLogin.DeserializeDailyLogin(_ele);
            _dataList.Add(_v);
            // Dictionary.Add throws ArgumentException if two rows share an Id.
            _dataMap.Add(_v.Id, _v);
        }
        PostInit();
    }

    /// <summary>
    /// Both properties return the internal collections themselves, so edits through them change the
    /// table.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, cfg.DailyLogin> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.DailyLogin> DataList => _dataList;

    /// <summary>
    /// Gives null for an unknown key; Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public cfg.DailyLogin GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.DailyLogin Get(int key) => _dataMap[key];
    public cfg.DailyLogin this[int key] => _dataMap[key];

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
