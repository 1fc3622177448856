/*
 * Loads advertisement entry rows from a JSON array into a list kept in source order and a
 * dictionary keyed by Id. Every element must be a JSON object or loading throws. ResolveRef must
 * follow construction: it resolves each row against the Tables object, then runs PostResolve.
 */
namespace cfg.Game
{
public partial class TBAdvEntry
{
    readonly System.Collections.Generic.Dictionary<int, cfg.AdvEntry> _dataMap;
    readonly System.Collections.Generic.List<cfg.AdvEntry> _dataList;
    
    public TBAdvEntry(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.AdvEntry>();
        _dataList = new System.Collections.Generic.List<cfg.AdvEntry>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.AdvEntry _v;
            _v = cfg.AdvEntry.DeserializeAdvEntry(_ele);
            _dataList.Add(_v);
            // A repeated Id makes Dictionary.Add throw ArgumentException, so each Id must be
            // unique.
            _dataMap.Add(_v.Id, _v);
        }
        PostInit();
    }

    /// <summary>
    /// Exposes the live internal collections, not copies.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, cfg.AdvEntry> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.AdvEntry> DataList => _dataList;

    /// <summary>
    /// A missing key yields null here; Get and the indexer throw KeyNotFoundException instead.
    /// </summary>
    public cfg.AdvEntry GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.AdvEntry Get(int key) => _dataMap[key];
    public cfg.AdvEntry this[int key] => _dataMap[key];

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
