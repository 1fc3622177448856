/*
 * Loads equipment rows from a JSON array into a list in source order and a dictionary keyed by Id.
 * A non-object element throws Luban.SerializationException. ResolveRef is the later pass that
 * resolves every row against the Tables object and then calls PostResolve.
 */
namespace cfg.Game
{
public partial class TBEquip
{
    readonly System.Collections.Generic.Dictionary<int, cfg.Equip> _dataMap;
    readonly System.Collections.Generic.List<cfg.Equip> _dataList;
    
    public TBEquip(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.Equip>();
        _dataList = new System.Collections.Generic.List<cfg.Equip>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.Equip _v;
            _v = cfg.Equip.DeserializeEquip(_ele);
            _dataList.Add(_v);
            // A duplicate Id throws ArgumentException from Dictionary.Add.
            _dataMap.Add(_v.Id, _v);
        }
        PostInit();
    }

    /// <summary>
    /// These are the internal collections, not copies.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, cfg.Equip> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.Equip> DataList => _dataList;

    /// <summary>
    /// Returns null for an unknown Id; Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public cfg.Equip GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.Equip Get(int key) => _dataMap[key];
    public cfg.Equip this[int key] => _dataMap[key];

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
