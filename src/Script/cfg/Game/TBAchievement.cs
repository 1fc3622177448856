namespace cfg.Game
{
public partial class TBAchievement
{
    readonly System.Collections.Generic.Dictionary<int, cfg.Game.Achievement> _dataMap;
    readonly System.Collections.Generic.List<cfg.Game.Achievement> _dataList;
    
    public TBAchievement(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.Game.Achievement>();
        _dataList = new System.Collections.Generic.List<cfg.Game.Achievement>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.Game.Achievement _v;
            _v = cfg.Game.Achievement.DeserializeAchievement(_ele);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
        PostInit();
    }

    public System.Collections.Generic.Dictionary<int, cfg.Game.Achievement> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.Game.Achievement> DataList => _dataList;

    public cfg.Game.Achievement GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.Game.Achievement Get(int key) => _dataMap[key];
    public cfg.Game.Achievement this[int key] => _dataMap[key];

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
