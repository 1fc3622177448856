namespace cfg.Game
{
public partial class TBDailyLoginCumulative
{
    readonly System.Collections.Generic.Dictionary<int, cfg.Game.DailyLoginCumulative> _dataMap;
    readonly System.Collections.Generic.List<cfg.Game.DailyLoginCumulative> _dataList;
    
    public TBDailyLoginCumulative(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.Game.DailyLoginCumulative>();
        _dataList = new System.Collections.Generic.List<cfg.Game.DailyLoginCumulative>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.Game.DailyLoginCumulative _v;
            _v = cfg.Game.DailyLoginCumulative.DeserializeDailyLoginCumulative(_ele);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
        PostInit();
    }

    public System.Collections.Generic.Dictionary<int, cfg.Game.DailyLoginCumulative> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.Game.DailyLoginCumulative> DataList => _dataList;

    public cfg.Game.DailyLoginCumulative GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.Game.DailyLoginCumulative Get(int key) => _dataMap[key];
    public cfg.Game.DailyLoginCumulative this[int key] => _dataMap[key];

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
