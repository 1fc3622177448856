/*
 * Row for one player level: level and exp numbers, a reward list of TypeItemValue, a list of int
 * tower ids and a tower_type_count_max list of ItemValue pairs. Each list comes from a required
 * JSON array, keeps array order and is pre-sized to the array's Count. A wrong element type throws
 * SerializationException.
 */
namespace cfg
{
public sealed class PlayerLevel : Luban.BeanBase
{
     public readonly int Level;
     public readonly int Exp;
     public readonly System.Collections.Generic.List<TypeItemValue> Reward;
     public readonly System.Collections.Generic.List<int> TowerId;
     public readonly System.Collections.Generic.List<ItemValue> TowerTypeCountMax;

    public const int __ID__ = -2087953149;

    public PlayerLevel(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["level"].IsNumber) { throw new Luban.SerializationException(); }  Level = (int)_buf["level"];
        // Reading stops at the first bad key, so reward, tower_id and tower_type_count_max below
        // are only parsed when level and exp are numbers.
        if(!_buf["exp"].IsNumber) { throw new Luban.SerializationException(); }  Exp = (int)_buf["exp"];
        { var __json2 = _buf["reward"]; if(!__json2.IsArray) { throw new Luban.SerializationException(); } Reward = new System.Collections.Generic.List<TypeItemValue>(__json2.Count); foreach(SimpleJSON.JSONNode __e in __json2.Children) { TypeItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = TypeItemValue.DeserializeTypeItemValue(__e);  Reward.Add(__v); }   }
        { var __json3 = _buf["tower_id"]; if(!__json3.IsArray) { throw new Luban.SerializationException(); } TowerId = new System.Collections.Generic.List<int>(__json3.Count); foreach(SimpleJSON.JSONNode __e in __json3.Children) { int __v;  if(!__e.IsNumber) { throw new Luban.SerializationException(); }  __v = (int)__e;  TowerId.Add(__v); }   }
        { var __json4 = _buf["tower_type_count_max"]; if(!__json4.IsArray) { throw new Luban.SerializationException(); } TowerTypeCountMax = new System.Collections.Generic.List<ItemValue>(__json4.Count); foreach(SimpleJSON.JSONNode __e in __json4.Children) { ItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = ItemValue.DeserializeItemValue(__e);  TowerTypeCountMax.Add(__v); }   }
    }

    /// <summary>
    /// Just calls the constructor, so it throws the same SerializationException on bad input.
    /// </summary>
    public static PlayerLevel DeserializePlayerLevel(SimpleJSON.JSONNode _buf)
    {
        return new cfg.PlayerLevel(_buf);
    }

    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Resolves rewards, then the ItemValue entries, whose ResolveRef is empty; TowerId holds ints
    /// and is not visited.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        foreach (var _e in Reward) { _e?.ResolveRef(tables); }
        foreach (var _e in TowerTypeCountMax) { _e?.ResolveRef(tables); }
    }

    /// <summary>
    /// Lists print through CollectionToString, and tower_type_count_max appears as
    /// towerTypeCountMax.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "level:" + Level + ","
        + "exp:" + Exp + ","
        + "reward:" + Luban.StringUtil.CollectionToString(Reward) + ","
        + "towerId:" + Luban.StringUtil.CollectionToString(TowerId) + ","
        + "towerTypeCountMax:" + Luban.StringUtil.CollectionToString(TowerTypeCountMax) + ","
        + "}";
    }
}
}
