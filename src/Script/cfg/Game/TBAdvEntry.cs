namespace cfg.Game
{
public partial class TBAdvEntry
{
    readonly System.Collections.Generic.Dictionary<int, cfg.Game.AdvEntry> _dataMap;
    readonly System.Collections.Generic.List<cfg.Game.AdvEntry> _dataList;
    
    public TBAdvEntry(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.Game.AdvEntry>();
        _dataList = new System.Collections.Generic.List<cfg.Game.AdvEntry>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.Game.AdvEntry _v;
            _v = cfg.Game.AdvEntry.DeserializeAdvEntry(_ele);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
        PostInit();
    }

    public System.Collections.Generic.Dictionary<int, cfg.Game.AdvEntry> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.Game.AdvEntry> DataList => _dataList;

    public cfg.Game.AdvEntry GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.Game.AdvEntry Get(int key) => _dataMap[key];
    public cfg.Game.AdvEntry this[int key] => _dataMap[key];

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
