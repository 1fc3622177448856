/*
 * Holds MonsterData rows from a JSON array keyed by Level rather than Id, so each level has one
 * row and lookups take a level number. Rows stay in file order in DataList, which ResolveRef walks
 * to pass Tables on.
 */
using System.Collections.Generic;
using SimpleJSON;
using Luban;

namespace cfg.Game
{
public class TBMonsterData
{
    private readonly System.Collections.Generic.Dictionary<int, MonsterData> _dataMap;
    private readonly System.Collections.Generic.List<MonsterData> _dataList;
    
    public TBMonsterData(JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, MonsterData>();
        _dataList = new System.Collections.Generic.List<MonsterData>();
        foreach(JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new SerializationException(); }
            MonsterData _v;
            _v = MonsterData.DeserializeMonsterData(_ele);
            _dataList.Add(_v);
            // A second row with the same Level throws ArgumentException, so level 10 cannot be
            // defined twice.
            _dataMap.Add(_v.Level, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, MonsterData> DataMap => _dataMap;
    public System.Collections.Generic.List<MonsterData> DataList => _dataList;

    /// <summary>
    /// Null for a level with no row, while Get and the indexer throw.
    /// </summary>
    public MonsterData GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public MonsterData Get(int key) => _dataMap[key];
    public MonsterData this[int key] => _dataMap[key];

    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}
}
