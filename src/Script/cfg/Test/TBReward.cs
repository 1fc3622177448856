/*
 * Loads rewards from a JSON array and keeps them both in load order and in a dictionary keyed by
 * id. ResolveRef later hands the shared tables to each reward and then runs the optional
 * PostResolve hook, just as PostInit runs once loading ends.
 */
namespace cfg.Test
{
public partial class TBReward
{
    readonly System.Collections.Generic.Dictionary<int, cfg.Test.Reward> _dataMap;
    readonly System.Collections.Generic.List<cfg.Test.Reward> _dataList;
    
    public TBReward(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.Test.Reward>();
        _dataList = new System.Collections.Generic.List<cfg.Test.Reward>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.Test.Reward _v;
            _v = cfg.Test.Reward.DeserializeReward(_ele);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated id, so one duplicate fails the whole load.
            _dataMap.Add(_v.Id, _v);
        }
        PostInit();
    }

    public System.Collections.Generic.Dictionary<int, cfg.Test.Reward> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.Test.Reward> DataList => _dataList;

    /// <summary>
    /// Returns null for an unknown key, whereas Get and the indexer throw.
    /// </summary>
    public cfg.Test.Reward GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.Test.Reward Get(int key) => _dataMap[key];
    public cfg.Test.Reward this[int key] => _dataMap[key];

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
