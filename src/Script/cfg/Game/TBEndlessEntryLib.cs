/*
 * Loads endless entry library rows from a JSON array into a source-ordered list and a dictionary
 * keyed by LibId, so lookups take a library id rather than a row id. A non-object element throws
 * Luban.SerializationException. ResolveRef runs after construction to resolve every row against
 * the Tables object and then calls PostResolve.
 */
namespace cfg.Game
{
public partial class TBEndlessEntryLib
{
    readonly System.Collections.Generic.Dictionary<int, cfg.EndlessEntryLib> _dataMap;
    readonly System.Collections.Generic.List<cfg.EndlessEntryLib> _dataList;
    
    public TBEndlessEntryLib(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.EndlessEntryLib>();
        _dataList = new System.Collections.Generic.List<cfg.EndlessEntryLib>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.EndlessEntryLib _v;
            _v = cfg.EndlessEntryLib.DeserializeEndlessEntryLib(_ele);
            _dataList.Add(_v);
            // A LibId that appears twice makes Dictionary.Add throw ArgumentException.
            _dataMap.Add(_v.LibId, _v);
        }
        PostInit();
    }

    /// <summary>
    /// Returns the table's own collections, so changes through them are shared.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, cfg.EndlessEntryLib> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.EndlessEntryLib> DataList => _dataList;

    /// <summary>
    /// Returns null when no row has this LibId; Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public cfg.EndlessEntryLib GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.EndlessEntryLib Get(int key) => _dataMap[key];
    public cfg.EndlessEntryLib this[int key] => _dataMap[key];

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
