/*
 * Loads endless wave rows from a JSON array into a list in source order only. With no dictionary
 * there is no key lookup, so callers search DataList. ResolveRef later resolves every row before
 * PostResolve.
 */
namespace cfg.Game
{
public partial class TBEndlessWave
{
    readonly System.Collections.Generic.List<cfg.EndlessWave> _dataList;
    
    public TBEndlessWave(SimpleJSON.JSONNode _buf)
    {
        _dataList = new System.Collections.Generic.List<cfg.EndlessWave>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.EndlessWave _v;
            _v = cfg.EndlessWave.DeserializeEndlessWave(_ele);
            // Nothing is keyed, so rows that repeat values are all kept.
            _dataList.Add(_v);
        }
        PostInit();
    }

    public System.Collections.Generic.List<cfg.EndlessWave> DataList => _dataList;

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
