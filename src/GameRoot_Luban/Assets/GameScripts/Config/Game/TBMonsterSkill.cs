/*
 * Parses MonsterSkill rows from a JSON array into a file-ordered list and an Id-keyed map that
 * share the same row objects. After construction ResolveRef passes Tables to every row. An unknown
 * Id gives null through GetOrDefault and KeyNotFoundException through Get or the indexer.
 */
using System.Collections.Generic;
using SimpleJSON;
using Luban;

namespace cfg.Game
{
public class TBMonsterSkill
{
    private readonly System.Collections.Generic.Dictionary<int, MonsterSkill> _dataMap;
    private readonly System.Collections.Generic.List<MonsterSkill> _dataList;
    
    public TBMonsterSkill(JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, MonsterSkill>();
        _dataList = new System.Collections.Generic.List<MonsterSkill>();
        foreach(JSONNode _ele in _buf.Children)
        {
            // Stops the load on the first non-object element.
            if(!_ele.IsObject) { throw new SerializationException(); }
            MonsterSkill _v;
            _v = MonsterSkill.DeserializeMonsterSkill(_ele);
            _dataList.Add(_v);
            // Unique Ids are required, because Add throws on a repeat.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, MonsterSkill> DataMap => _dataMap;
    public System.Collections.Generic.List<MonsterSkill> DataList => _dataList;

    public MonsterSkill GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public MonsterSkill Get(int key) => _dataMap[key];
    public MonsterSkill this[int key] => _dataMap[key];

    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}
}
