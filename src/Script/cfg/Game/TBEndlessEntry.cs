/*
 * Loads endless entry rows from a JSON array into a list in source order and a dictionary. The
 * dictionary is keyed by EntryId rather than Id, so lookups take an entry id. A non-object element
 * throws Luban.SerializationException. ResolveRef later resolves each row against the Tables
 * object, then calls PostResolve.
 */
namespace cfg.Game
{
public partial class TBEndlessEntry
{
    readonly System.Collections.Generic.Dictionary<int, cfg.EndlessEntry> _dataMap;
    readonly System.Collections.Generic.List<cfg.EndlessEntry> _dataList;
    
    public TBEndlessEntry(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.EndlessEntry>();
        _dataList = new System.Collections.Generic.List<cfg.EndlessEntry>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.EndlessEntry _v;
            _v = cfg.EndlessEntry.DeserializeEndlessEntry(_ele);
            _dataList.Add(_v);
            // Dictionary.Add throws ArgumentException when two rows share an EntryId.
            _dataMap.Add(_v.EntryId, _v);
        }
        PostInit();
    }

    /// <summary>
    /// Exposes the internal collections directly.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, cfg.EndlessEntry> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.EndlessEntry> DataList => _dataList;

    /// <summary>
    /// A missing EntryId returns null; Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public cfg.EndlessEntry GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.EndlessEntry Get(int key) => _dataMap[key];
    public cfg.EndlessEntry this[int key] => _dataMap[key];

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
