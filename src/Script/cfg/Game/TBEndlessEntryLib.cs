namespace cfg.Game
{
public partial class TBEndlessEntryLib
{
    readonly System.Collections.Generic.Dictionary<int, cfg.Game.EndlessEntryLib> _dataMap;
    readonly System.Collections.Generic.List<cfg.Game.EndlessEntryLib> _dataList;
    
    public TBEndlessEntryLib(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.Game.EndlessEntryLib>();
        _dataList = new System.Collections.Generic.List<cfg.Game.EndlessEntryLib>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.Game.EndlessEntryLib _v;
            _v = cfg.Game.EndlessEntryLib.DeserializeEndlessEntryLib(_ele);
            _dataList.Add(_v);
            _dataMap.Add(_v.LibId, _v);
        }
        PostInit();
    }

    public System.Collections.Generic.Dictionary<int, cfg.Game.EndlessEntryLib> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.Game.EndlessEntryLib> DataList => _dataList;

    public cfg.Game.EndlessEntryLib GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.Game.EndlessEntryLib Get(int key) => _dataMap[key];
    public cfg.Game.EndlessEntryLib this[int key] => _dataMap[key];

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
