/*
 * Loads equipment entry rows from a JSON array into a source-ordered list and a dictionary keyed
 * by EntryId, so lookups take an entry id. A non-object element throws
 * Luban.SerializationException. ResolveRef, called after construction, resolves each row against
 * the Tables object and then runs PostResolve.
 */
namespace cfg.Game
{
public partial class TBEquipEntry
{
    readonly System.Collections.Generic.Dictionary<int, cfg.EquipEntry> _dataMap;
    readonly System.Collections.Generic.List<cfg.EquipEntry> _dataList;
    
    public TBEquipEntry(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.EquipEntry>();
        _dataList = new System.Collections.Generic.List<cfg.EquipEntry>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.EquipEntry _v;
            _v = cfg.EquipEntry.DeserializeEquipEntry(_ele);
            _dataList.Add(_v);
            // Two rows with the same EntryId make Dictionary.Add throw ArgumentException.
            _dataMap.Add(_v.EntryId, _v);
        }
        PostInit();
    }

    /// <summary>
    /// Returns the live internal dictionary and list.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, cfg.EquipEntry> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.EquipEntry> DataList => _dataList;

    /// <summary>
    /// Null for a missing EntryId; Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public cfg.EquipEntry GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.EquipEntry Get(int key) => _dataMap[key];
    public cfg.EquipEntry this[int key] => _dataMap[key];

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
