/*
 * Parses TreasureReward rows from a JSON array and keeps them both in file order and in a map by
 * Id. Lookups fail in two ways: GetOrDefault yields null, while Get and the indexer throw
 * KeyNotFoundException. ResolveRef passes Tables to every row after loading.
 */
using System.Collections.Generic;
using SimpleJSON;
using Luban;

namespace cfg.Game
{
public class TBTreasureReward
{
    private readonly System.Collections.Generic.Dictionary<int, TreasureReward> _dataMap;
    private readonly System.Collections.Generic.List<TreasureReward> _dataList;
    
    public TBTreasureReward(JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, TreasureReward>();
        _dataList = new System.Collections.Generic.List<TreasureReward>();
        foreach(JSONNode _ele in _buf.Children)
        {
            // Any element that is not an object throws SerializationException.
            if(!_ele.IsObject) { throw new SerializationException(); }
            TreasureReward _v;
            _v = TreasureReward.DeserializeTreasureReward(_ele);
            _dataList.Add(_v);
            // Ids must be unique, because a repeat throws here.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, TreasureReward> DataMap => _dataMap;
    public System.Collections.Generic.List<TreasureReward> DataList => _dataList;

    public TreasureReward GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public TreasureReward Get(int key) => _dataMap[key];
    public TreasureReward this[int key] => _dataMap[key];

    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}
}
