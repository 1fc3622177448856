/*
 * Loads ShopItem rows from a JSON array into a list in file order and a map by Id holding the same
 * objects. DataList keeps file order, while DataMap enumeration order is not guaranteed.
 * ResolveRef passes Tables to each row afterwards.
 */
using System.Collections.Generic;
using SimpleJSON;
using Luban;

namespace cfg.Game
{
public class TBShop
{
    private readonly System.Collections.Generic.Dictionary<int, ShopItem> _dataMap;
    private readonly System.Collections.Generic.List<ShopItem> _dataList;
    
    public TBShop(JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, ShopItem>();
        _dataList = new System.Collections.Generic.List<ShopItem>();
        foreach(JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new SerializationException(); }
            ShopItem _v;
            _v = ShopItem.DeserializeShopItem(_ele);
            _dataList.Add(_v);
            // Duplicate Ids throw here and abort construction.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, ShopItem> DataMap => _dataMap;
    public System.Collections.Generic.List<ShopItem> DataList => _dataList;

    /// <summary>
    /// Null for an unknown Id; Get and the indexer throw.
    /// </summary>
    public ShopItem GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ShopItem Get(int key) => _dataMap[key];
    public ShopItem this[int key] => _dataMap[key];

    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}
}
