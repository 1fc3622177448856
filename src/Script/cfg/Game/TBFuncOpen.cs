/*
 * Loads function-open rows from a JSON array into a source-ordered list and a dictionary keyed by
 * FuncId, so lookups take a function id. A non-object element throws Luban.SerializationException.
 * ResolveRef later resolves each row against the Tables object, then runs PostResolve.
 */
namespace cfg.Game
{
public partial class TBFuncOpen
{
    readonly System.Collections.Generic.Dictionary<int, cfg.FuncOpen> _dataMap;
    readonly System.Collections.Generic.List<cfg.FuncOpen> _dataList;
    
    public TBFuncOpen(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.FuncOpen>();
        _dataList = new System.Collections.Generic.List<cfg.FuncOpen>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.FuncOpen _v;
            _v = cfg.FuncOpen.DeserializeFuncOpen(_ele);
            _dataList.Add(_v);
            // A repeated FuncId makes Dictionary.Add throw ArgumentException.
            _dataMap.Add(_v.FuncId, _v);
        }
        PostInit();
    }

    /// <summary>
    /// The internal collections are returned directly.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, cfg.FuncOpen> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.FuncOpen> DataList => _dataList;

    /// <summary>
    /// Returns null when the FuncId is missing; Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public cfg.FuncOpen GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.FuncOpen Get(int key) => _dataMap[key];
    public cfg.FuncOpen this[int key] => _dataMap[key];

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
