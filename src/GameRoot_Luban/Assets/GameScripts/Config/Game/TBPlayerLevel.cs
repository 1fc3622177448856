/*
 * Stores PlayerLevel rows from a JSON array, indexed by Level so a player's level number is the
 * lookup key. The list keeps file order, which need not be sorted by Level, and ResolveRef walks
 * it to pass Tables to each row.
 */
using System.Collections.Generic;
using SimpleJSON;
using Luban;

namespace cfg.Game
{
public class TBPlayerLevel
{
    private readonly System.Collections.Generic.Dictionary<int, PlayerLevel> _dataMap;
    private readonly System.Collections.Generic.List<PlayerLevel> _dataList;
    
    public TBPlayerLevel(JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, PlayerLevel>();
        _dataList = new System.Collections.Generic.List<PlayerLevel>();
        foreach(JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new SerializationException(); }
            PlayerLevel _v;
            _v = PlayerLevel.DeserializePlayerLevel(_ele);
            _dataList.Add(_v);
            // Two rows for the same Level make Add throw ArgumentException.
            _dataMap.Add(_v.Level, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, PlayerLevel> DataMap => _dataMap;
    public System.Collections.Generic.List<PlayerLevel> DataList => _dataList;

    /// <summary>
    /// Null past the last defined level or for any missing level; Get and this[] throw.
    /// </summary>
    public PlayerLevel GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public PlayerLevel Get(int key) => _dataMap[key];
    public PlayerLevel this[int key] => _dataMap[key];

    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}
}
