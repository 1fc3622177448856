/*
 * Loads equipment refine rows from a JSON array into a list in source order and a dictionary keyed
 * by Id. A non-object element throws Luban.SerializationException. After construction, ResolveRef
 * resolves every row against the Tables object and then calls PostResolve.
 */
namespace cfg.Game
{
public partial class TBEquipRefine
{
    readonly System.Collections.Generic.Dictionary<int, cfg.EquipRefine> _dataMap;
    readonly System.Collections.Generic.List<cfg.EquipRefine> _dataList;
    
    public TBEquipRefine(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.EquipRefine>();
        _dataList = new System.Collections.Generic.List<cfg.EquipRefine>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.EquipRefine _v;
            _v = cfg.EquipRefine.DeserializeEquipRefine(_ele);
            _dataList.Add(_v);
            // Dictionary.Add throws ArgumentException if an Id repeats, so loading stops there.
            _dataMap.Add(_v.Id, _v);
        }
        PostInit();
    }

    /// <summary>
    /// Hands out the internal collections, so changes through them affect the table.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, cfg.EquipRefine> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.EquipRefine> DataList => _dataList;

    /// <summary>
    /// Returns null for an absent key, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public cfg.EquipRefine GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.EquipRefine Get(int key) => _dataMap[key];
    public cfg.EquipRefine this[int key] => _dataMap[key];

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
