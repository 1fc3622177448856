/*
 * Loads core tech rows from a JSON array, storing each in a list in source order and in a
 * dictionary keyed by Id. A non-object element throws Luban.SerializationException. After
 * construction, ResolveRef resolves every row against the Tables object and then calls
 * PostResolve.
 */
namespace cfg.Game
{
public partial class TBCoreTech
{
    readonly System.Collections.Generic.Dictionary<int, cfg.CoreTech> _dataMap;
    readonly System.Collections.Generic.List<cfg.CoreTech> _dataList;
    
    public TBCoreTech(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.CoreTech>();
        _dataList = new System.Collections.Generic.List<cfg.CoreTech>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.CoreTech _v;
            _v = cfg.CoreTech.DeserializeCoreTech(_ele);
            _dataList.Add(_v);
            // A duplicate Id throws ArgumentException from Dictionary.Add and stops loading.
            _dataMap.Add(_v.Id, _v);
        }
        PostInit();
    }

    /// <summary>
    /// Hands out the internal dictionary and list directly, so callers share them with this table.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, cfg.CoreTech> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.CoreTech> DataList => _dataList;

    /// <summary>
    /// Returns null when the key is absent, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public cfg.CoreTech GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.CoreTech Get(int key) => _dataMap[key];
    public cfg.CoreTech this[int key] => _dataMap[key];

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
