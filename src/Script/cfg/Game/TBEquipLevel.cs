/*
 * Loads equipment level rows from a JSON array into a list kept in source order, with no key
 * index. Lookups are left to callers scanning DataList. ResolveRef resolves each row before
 * PostResolve.
 */
namespace cfg.Game
{
public partial class TBEquipLevel
{
    readonly System.Collections.Generic.List<cfg.EquipLevel> _dataList;
    
    public TBEquipLevel(SimpleJSON.JSONNode _buf)
    {
        _dataList = new System.Collections.Generic.List<cfg.EquipLevel>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.EquipLevel _v;
            _v = cfg.EquipLevel.DeserializeEquipLevel(_ele);
            // Rows are only appended, so duplicates and order from the JSON are kept.
            _dataList.Add(_v);
        }
        PostInit();
    }

    public System.Collections.Generic.List<cfg.EquipLevel> DataList => _dataList;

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
