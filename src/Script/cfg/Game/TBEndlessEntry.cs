namespace cfg.Game
{
public partial class TBEndlessEntry
{
    readonly System.Collections.Generic.Dictionary<int, cfg.Game.EndlessEntry> _dataMap;
    readonly System.Collections.Generic.List<cfg.Game.EndlessEntry> _dataList;
    
    public TBEndlessEntry(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.Game.EndlessEntry>();
        _dataList = new System.Collections.Generic.List<cfg.Game.EndlessEntry>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.Game.EndlessEntry _v;
            _v = cfg.Game.EndlessEntry.DeserializeEndlessEntry(_ele);
            _dataList.Add(_v);
            _dataMap.Add(_v.EntryId, _v);
        }
        PostInit();
    }

    public System.Collections.Generic.Dictionary<int, cfg.Game.EndlessEntry> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.Game.EndlessEntry> DataList => _dataList;

    public cfg.Game.EndlessEntry GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.Game.EndlessEntry Get(int key) => _dataMap[key];
    public cfg.Game.EndlessEntry this[int key] => _dataMap[key];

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
