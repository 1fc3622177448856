/*
 * Turns one JSON object describing a stage into a row of typed readonly fields. Each key's JSON
 * kind is checked as it is read, and the first mismatch throws Luban.SerializationException.
 * Scalar keys become int or string fields. Array keys become lists of nested beans, each built by
 * that bean's own Deserialize method. After every table is loaded, ResolveRef walks those nested
 * beans so they can link to other tables, and ToString prints all fields in declaration order.
 */
namespace cfg
{
/// <summary>
/// One instance is one row. The readonly fields cannot be reassigned after the constructor, but the
/// List objects they hold can still be modified through their references.
/// </summary>
public sealed class Stage : Luban.BeanBase
{
     public readonly int Id;
     public readonly string Name;
     /// <summary>
     /// Never null once constructed. An empty JSON array gives an empty list, and a missing or
     /// non-array key throws instead. The same holds for every list field below.
     /// </summary>
     public readonly System.Collections.Generic.List<ItemValue> DamageTypeIncrease;
     public readonly System.Collections.Generic.List<ItemValue> DamageTypeReduction;
     public readonly int EnergyCost;
     public readonly int WaveInterval;
     public readonly System.Collections.Generic.List<TypeItemValue> StageReward1;
     public readonly System.Collections.Generic.List<TypeItemValue> StageReward2;
     public readonly System.Collections.Generic.List<TypeItemValue> StageReward3;
     public readonly System.Collections.Generic.List<TypeItemValue> SweepReward;
     /// <summary>
     /// This count and the rate list read after it are taken independently. The constructor does
     /// not compare the count with the list's length.
     /// </summary>
     public readonly int SweepEquipCount;
     public readonly System.Collections.Generic.List<TypeItemValueRate> SweepRandomEquipList;
     public readonly int SweepBlueprintCount;
     public readonly System.Collections.Generic.List<TypeItemValueRate> SweepRandomBlueprintList;

    /// <summary>
    /// Constant type tag returned by GetTypeId. It is fixed for the class, so every Stage row
    /// reports the same value.
    /// </summary>
    public const int __ID__ = 80204510;

    /// <summary>
    /// Builds the fields in declaration order. Each array key gets a list whose capacity is preset
    /// to the array's Count. Every element must be a JSON object, and elements keep their JSON
    /// order. A failure on any key aborts the whole constructor, so no half-filled Stage is
    /// returned. Example: "damage_type_increase": [] gives an empty DamageTypeIncrease, while [5]
    /// throws because 5 is not an object.
    /// </summary>
    public Stage(SimpleJSON.JSONNode _buf) 
    {
        // A key that is absent or holds a non-number fails IsNumber and throws before the cast;
        // otherwise the number is converted to int.
        if(!_buf["id"].IsNumber) { throw new Luban.SerializationException(); }  Id = (int)_buf["id"];
        // Name must be a JSON string. A number at "name" throws rather than being converted.
        if(!_buf["name"].IsString) { throw new Luban.SerializationException(); }  Name = (string)_buf["name"];
        { var __json2 = _buf["damage_type_increase"]; if(!__json2.IsArray) { throw new Luban.SerializationException(); } DamageTypeIncrease = new System.Collections.Generic.List<ItemValue>(__json2.Count); foreach(SimpleJSON.JSONNode __e in __json2.Children) { ItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = ItemValue.DeserializeItemValue(__e);  DamageTypeIncrease.Add(__v); }   }
        { var __json2 = _buf["damage_type_reduction"]; if(!__json2.IsArray) { throw new Luban.SerializationException(); } DamageTypeReduction = new System.Collections.Generic.List<ItemValue>(__json2.Count); foreach(SimpleJSON.JSONNode __e in __json2.Children) { ItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = ItemValue.DeserializeItemValue(__e);  DamageTypeReduction.Add(__v); }   }
        if(!_buf["energy_cost"].IsNumber) { throw new Luban.SerializationException(); }  EnergyCost = (int)_buf["energy_cost"];
        if(!_buf["wave_interval"].IsNumber) { throw new Luban.SerializationException(); }  WaveInterval = (int)_buf["wave_interval"];
        { var __json2 = _buf["stage_reward_1"]; if(!__json2.IsArray) { throw new Luban.SerializationException(); } StageReward1 = new System.Collections.Generic.List<TypeItemValue>(__json2.Count); foreach(SimpleJSON.JSONNode __e in __json2.Children) { TypeItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = TypeItemValue.DeserializeTypeItemValue(__e);  StageReward1.Add(__v); }   }
        { var __json2 = _buf["stage_reward_2"]; if(!__json2.IsArray) { throw new Luban.SerializationException(); } StageReward2 = new System.Collections.Generic.List<TypeItemValue>(__json2.Count); foreach(SimpleJSON.JSONNode __e in __json2.Children) { TypeItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = TypeItemValue.DeserializeTypeItemValue(__e);  StageReward2.Add(__v); }   }
        { var __json2 = _buf["stage_reward_3"]; if(!__json2.IsArray) { throw new Luban.SerializationException(); } StageReward3 = new System.Collections.Generic.List<TypeItemValue>(__json2.Count); foreach(SimpleJSON.JSONNode __e in __json2.Children) { TypeItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = TypeItemValue.DeserializeTypeItemValue(__e);  StageReward3.Add(__v); }   }
        { var __json2 = _buf["sweep_reward"]; if(!__json2.IsArray) { throw new Luban.SerializationException(); } SweepReward = new System.Collections.Generic.List<TypeItemValue>(__json2.Count); foreach(SimpleJSON.JSONNode __e in __json2.Children) { TypeItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = TypeItemValue.DeserializeTypeItemValue(__e);  SweepReward.Add(__v); }   }
        // Every key is looked up by name in the same object, so reordering these reads only
        // changes which error surfaces first, not the resulting row.
        if(!_buf["sweep_equip_count"].IsNumber) { throw new Luban.SerializationException(); }  SweepEquipCount = (int)_buf["sweep_equip_count"];
        { var __json2 = _buf["sweep_random_equip_list"]; if(!__json2.IsArray) { throw new Luban.SerializationException(); } SweepRandomEquipList = new System.Collections.Generic.List<TypeItemValueRate>(__json2.Count); foreach(SimpleJSON.JSONNode __e in __json2.Children) { TypeItemValueRate __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = TypeItemValueRate.DeserializeTypeItemValueRate(__e);  SweepRandomEquipList.Add(__v); }   }
        if(!_buf["sweep_blueprint_count"].IsNumber) { throw new Luban.SerializationException(); }  SweepBlueprintCount = (int)_buf["sweep_blueprint_count"];
        { var __json2 = _buf["sweep_random_blueprint_list"]; if(!__json2.IsArray) { throw new Luban.SerializationException(); } SweepRandomBlueprintList = new System.Collections.Generic.List<TypeItemValueRate>(__json2.Count); foreach(SimpleJSON.JSONNode __e in __json2.Children) { TypeItemValueRate __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = TypeItemValueRate.DeserializeTypeItemValueRate(__e);  SweepRandomBlueprintList.Add(__v); }   }
    }

    /// <summary>
    /// Wraps the constructor without adding checks, so bad input throws the same
    /// SerializationException.
    /// </summary>
    public static Stage DeserializeStage(SimpleJSON.JSONNode _buf)
    {
        return new cfg.Stage(_buf);
    }

    /// <summary>
    /// Returns the class constant, not a per-row value.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Tables calls this after building every table. It visits only the eight nested-bean lists,
    /// since the int and string fields hold nothing to resolve.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        // The null-conditional call skips a null element instead of throwing. The list itself is
        // not null-checked, because the constructor either assigns it or throws.
        foreach (var _e in DamageTypeIncrease) { _e?.ResolveRef(tables); }
        foreach (var _e in DamageTypeReduction) { _e?.ResolveRef(tables); }
        foreach (var _e in StageReward1) { _e?.ResolveRef(tables); }
        foreach (var _e in StageReward2) { _e?.ResolveRef(tables); }
        foreach (var _e in StageReward3) { _e?.ResolveRef(tables); }
        foreach (var _e in SweepReward) { _e?.ResolveRef(tables); }
        foreach (var _e in SweepRandomEquipList) { _e?.ResolveRef(tables); }
        foreach (var _e in SweepRandomBlueprintList) { _e?.ResolveRef(tables); }
    }

    /// <summary>
    /// Appends each field as name:value followed by a comma, with lists passed through
    /// CollectionToString, so the text ends with ",}". Example: Id 3 and Name "A" start it as "{
    /// id:3,name:A,".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "name:" + Name + ","
        + "damageTypeIncrease:" + Luban.StringUtil.CollectionToString(DamageTypeIncrease) + ","
        + "damageTypeReduction:" + Luban.StringUtil.CollectionToString(DamageTypeReduction) + ","
        + "energyCost:" + EnergyCost + ","
        + "waveInterval:" + WaveInterval + ","
        + "stageReward1:" + Luban.StringUtil.CollectionToString(StageReward1) + ","
        + "stageReward2:" + Luban.StringUtil.CollectionToString(StageReward2) + ","
        + "stageReward3:" + Luban.StringUtil.CollectionToString(StageReward3) + ","
        + "sweepReward:" + Luban.StringUtil.CollectionToString(SweepReward) + ","
        + "sweepEquipCount:" + SweepEquipCount + ","
        + "sweepRandomEquipList:" + Luban.StringUtil.CollectionToString(SweepRandomEquipList) + ","
        + "sweepBlueprintCount:" + SweepBlueprintCount + ","
        + "sweepRandomBlueprintList:" + Luban.StringUtil.CollectionToString(SweepRandomBlueprintList) + ","
        + "}";
    }
}
}
