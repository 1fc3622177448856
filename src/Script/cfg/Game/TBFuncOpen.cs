namespace cfg.Game
{
public partial class TBFuncOpen
{
    readonly System.Collections.Generic.Dictionary<int, cfg.Game.FuncOpen> _dataMap;
    readonly System.Collections.Generic.List<cfg.Game.FuncOpen> _dataList;
    
    public TBFuncOpen(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.Game.FuncOpen>();
        _dataList = new System.Collections.Generic.List<cfg.Game.FuncOpen>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.Game.FuncOpen _v;
            _v = cfg.Game.FuncOpen.DeserializeFuncOpen(_ele);
            _dataList.Add(_v);
            _dataMap.Add(_v.FuncId, _v);
        }
        PostInit();
    }

    public System.Collections.Generic.Dictionary<int, cfg.Game.FuncOpen> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.Game.FuncOpen> DataList => _dataList;

    public cfg.Game.FuncOpen GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.Game.FuncOpen Get(int key) => _dataMap[key];
    public cfg.Game.FuncOpen this[int key] => _dataMap[key];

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
