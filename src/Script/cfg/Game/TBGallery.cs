/*
 * Loads gallery rows from a JSON array into a list in source order and a dictionary keyed by Id.
 * Any element that is not a JSON object throws Luban.SerializationException. ResolveRef must
 * follow construction: it resolves every row against the Tables object and then calls PostResolve.
 */
namespace cfg.Game
{
public partial class TBGallery
{
    readonly System.Collections.Generic.Dictionary<int, cfg.Gallery> _dataMap;
    readonly System.Collections.Generic.List<cfg.Gallery> _dataList;
    
    public TBGallery(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.Gallery>();
        _dataList = new System.Collections.Generic.List<cfg.Gallery>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.Gallery _v;
            _v = cfg.Gallery.DeserializeGallery(_ele);
            _dataList.Add(_v);
            // Dictionary.Add throws ArgumentException on a duplicate Id.
            _dataMap.Add(_v.Id, _v);
        }
        PostInit();
    }

    /// <summary>
    /// Returns the table's own dictionary and list, not copies.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, cfg.Gallery> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.Gallery> DataList => _dataList;

    /// <summary>
    /// Returns null for a missing Id; Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public cfg.Gallery GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.Gallery Get(int key) => _dataMap[key];
    public cfg.Gallery this[int key] => _dataMap[key];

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
