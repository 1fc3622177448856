/*
 * Loads Item rows into a list, then builds a second index keyed by the pair (Type, Id), so the
 * same Id may appear under different Types. Get returns null for an unknown pair, and ResolveRef
 * forwards Tables to each row.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using Luban;

namespace cfg.Game
{
public class TBItem
{
    private readonly System.Collections.Generic.List<Item> _dataList;
    private System.Collections.Generic.Dictionary<(int,int), Item> _dataMapUnion;
    
    public TBItem(JSONNode _buf)
    {
        _dataList = new System.Collections.Generic.List<Item>();
        foreach(JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new SerializationException(); }
            Item _v;
            _v = Item.DeserializeItem(_ele);
            _dataList.Add(_v);
        }
        // Built only after every row has parsed. Rows (1, 5) and (2, 5) coexist, but two rows that
        // are both (1, 5) make Add throw.
        _dataMapUnion = new System.Collections.Generic.Dictionary<(int,int), Item>();
        foreach(var _v in _dataList)
        {
            _dataMapUnion.Add((_v.Type, _v.Id), _v);
        }
    }

    public System.Collections.Generic.List<Item> DataList => _dataList;
    public Item Get(int type, int id)
    {
        return _dataMapUnion.TryGetValue((type, id), out var __v) ? __v : null;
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
