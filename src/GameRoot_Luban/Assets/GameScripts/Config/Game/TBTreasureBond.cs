/*
 * Loads TreasureBond rows into a list and indexes them by the pair (Id, Level), so one Id can
 * carry a row per level. Get returns null for an unknown pair, and ResolveRef forwards Tables to
 * each row.
 */
using System.Collections.Generic;
using SimpleJSON;
using Luban;

namespace cfg.Game
{
public class TBTreasureBond
{
    private readonly System.Collections.Generic.List<TreasureBond> _dataList;
    private System.Collections.Generic.Dictionary<(int,int), TreasureBond> _dataMapUnion;
    
    public TBTreasureBond(JSONNode _buf)
    {
        _dataList = new System.Collections.Generic.List<TreasureBond>();
        foreach(JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new SerializationException(); }
            TreasureBond _v;
            _v = TreasureBond.DeserializeTreasureBond(_ele);
            _dataList.Add(_v);
        }
        _dataMapUnion = new System.Collections.Generic.Dictionary<(int,int), TreasureBond>();
        foreach(var _v in _dataList)
        {
            // Id 7 at levels 1 and 2 gives keys (7, 1) and (7, 2), and a second (7, 1) row makes
            // Add throw.
            _dataMapUnion.Add((_v.Id, _v.Level), _v);
        }
    }

    public System.Collections.Generic.List<TreasureBond> DataList => _dataList;
    public TreasureBond Get(int id, int level)
    {
        // Argument order matters: Get(7, 2) looks up Id 7 at level 2.
        return _dataMapUnion.TryGetValue((id, level), out var __v) ? __v : null;
    }

    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}
}
