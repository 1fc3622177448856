namespace cfg.Game
{
public partial class TBCoreTech
{
    readonly System.Collections.Generic.Dictionary<int, cfg.Game.CoreTech> _dataMap;
    readonly System.Collections.Generic.List<cfg.Game.CoreTech> _dataList;
    
    public TBCoreTech(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.Game.CoreTech>();
        _dataList = new System.Collections.Generic.List<cfg.Game.CoreTech>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.Game.CoreTech _v;
            _v = cfg.Game.CoreTech.DeserializeCoreTech(_ele);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
        PostInit();
    }

    public System.Collections.Generic.Dictionary<int, cfg.Game.CoreTech> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.Game.CoreTech> DataList => _dataList;

    public cfg.Game.CoreTech GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.Game.CoreTech Get(int key) => _dataMap[key];
    public cfg.Game.CoreTech this[int key] => _dataMap[key];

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
