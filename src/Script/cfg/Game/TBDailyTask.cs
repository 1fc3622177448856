namespace cfg.Game
{
public partial class TBDailyTask
{
    readonly System.Collections.Generic.Dictionary<int, cfg.Game.DailyTask> _dataMap;
    readonly System.Collections.Generic.List<cfg.Game.DailyTask> _dataList;
    
    public TBDailyTask(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.Game.DailyTask>();
        _dataList = new System.Collections.Generic.List<cfg.Game.DailyTask>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.Game.DailyTask _v;
            _v = cfg.Game.DailyTask.DeserializeDailyTask(_ele);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
        PostInit();
    }

    public System.Collections.Generic.Dictionary<int, cfg.Game.DailyTask> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.Game.DailyTask> DataList => _dataList;

    public cfg.Game.DailyTask GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.Game.DailyTask Get(int key) => _dataMap[key];
    public cfg.Game.DailyTask this[int key] => _dataMap[key];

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
