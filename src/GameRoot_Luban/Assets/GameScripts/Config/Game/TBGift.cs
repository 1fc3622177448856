/*
 * Loads GiftEntry rows from a JSON array, indexes them by their string Key and also keeps file
 * order. Lookups are case-sensitive because the dictionary uses the default string comparer.
 * ResolveRef then passes Tables to each row.
 */
using System.Collections.Generic;
using SimpleJSON;
using Luban;

namespace cfg.Game
{
public class TBGift
{
    private readonly System.Collections.Generic.Dictionary<string, GiftEntry> _dataMap;
    private readonly System.Collections.Generic.List<GiftEntry> _dataList;
    
    public TBGift(JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<string, GiftEntry>();
        _dataList = new System.Collections.Generic.List<GiftEntry>();
        foreach(JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new SerializationException(); }
            GiftEntry _v;
            _v = GiftEntry.DeserializeGiftEntry(_ele);
            _dataList.Add(_v);
            // Throws on a repeated Key, and Dictionary rejects a null Key with
            // ArgumentNullException.
            _dataMap.Add(_v.Key, _v);
        }
    }

    public System.Collections.Generic.Dictionary<string, GiftEntry> DataMap => _dataMap;
    public System.Collections.Generic.List<GiftEntry> DataList => _dataList;

    /// <summary>
    /// Null when the key is absent, but passing a null key still throws.
    /// </summary>
    public GiftEntry GetOrDefault(string key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GiftEntry Get(string key) => _dataMap[key];
    public GiftEntry this[string key] => _dataMap[key];

    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}
}
