/*
 * Monster config row read from one JSON object: name and img must be strings, skill_list an array
 * of numbers, drop_item_list an array of objects parsed by TypeItemValueRate, and every other
 * field a number. A missing key or wrong type throws SerializationException. Fields are read in
 * declaration order, so the first bad field stops construction and no Monster is made.
 */
namespace cfg
{
public sealed class Monster : Luban.BeanBase
{
     public readonly int Id;
     public readonly string Name;
     public readonly int Type;
     public readonly string Img;
     public readonly int Scale;
     public readonly int Speed;
     public readonly int HpCoefficient;
     public readonly int AttackCoefficient;
     public readonly int AttackSpeedCoefficient;
     public readonly System.Collections.Generic.List<int> SkillList;
     public readonly int DropRate;
     public readonly System.Collections.Generic.List<TypeItemValueRate> DropItemList;

    public const int __ID__ = -1393696838;

    /// <summary>
    /// Each number is cast to int through SimpleJSON, so a value such as 1.5 is stored as 1.
    /// </summary>
    public Monster(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["id"].IsNumber) { throw new Luban.SerializationException(); }  Id = (int)_buf["id"];
        if(!_buf["name"].IsString) { throw new Luban.SerializationException(); }  Name = (string)_buf["name"];
        if(!_buf["type"].IsNumber) { throw new Luban.SerializationException(); }  Type = (int)_buf["type"];
        if(!_buf["img"].IsString) { throw new Luban.SerializationException(); }  Img = (string)_buf["img"];
        if(!_buf["scale"].IsNumber) { throw new Luban.SerializationException(); }  Scale = (int)_buf["scale"];
        if(!_buf["speed"].IsNumber) { throw new Luban.SerializationException(); }  Speed = (int)_buf["speed"];
        if(!_buf["hp_coefficient"].IsNumber) { throw new Luban.SerializationException(); }  HpCoefficient = (int)_buf["hp_coefficient"];
        if(!_buf["attack_coefficient"].IsNumber) { throw new Luban.SerializationException(); }  AttackCoefficient = (int)_buf["attack_coefficient"];
        if(!_buf["attack_speed_coefficient"].IsNumber) { throw new Luban.SerializationException(); }  AttackSpeedCoefficient = (int)_buf["attack_speed_coefficient"];
        { var __json9 = _buf["skill_list"]; if(!__json9.IsArray) { throw new Luban.SerializationException(); } SkillList = new System.Collections.Generic.List<int>(__json9.Count); foreach(SimpleJSON.JSONNode __e in __json9.Children) { int __v;  if(!__e.IsNumber) { throw new Luban.SerializationException(); }  __v = (int)__e;  SkillList.Add(__v); }   }
        // skill_list above and drop_item_list below keep JSON array order, are pre-sized to the
        // array's Count, and one element of the wrong type rejects the whole row.
        if(!_buf["drop_rate"].IsNumber) { throw new Luban.SerializationException(); }  DropRate = (int)_buf["drop_rate"];
        { var __json11 = _buf["drop_item_list"]; if(!__json11.IsArray) { throw new Luban.SerializationException(); } DropItemList = new System.Collections.Generic.List<TypeItemValueRate>(__json11.Count); foreach(SimpleJSON.JSONNode __e in __json11.Children) { TypeItemValueRate __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = TypeItemValueRate.DeserializeTypeItemValueRate(__e);  DropItemList.Add(__v); }   }
    }

    public static Monster DeserializeMonster(SimpleJSON.JSONNode _buf)
    {
        return new cfg.Monster(_buf);
    }

    /// <summary>
    /// Returns the fixed __ID__ of this type, the same for every Monster row.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Walks DropItemList only, skipping nulls; SkillList holds plain ints, so its skill ids are
    /// not resolved here.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        foreach (var _e in DropItemList) { _e?.ResolveRef(tables); }
    }

    /// <summary>
    /// Keys print in camelCase (hp_coefficient appears as hpCoefficient), lists go through
    /// CollectionToString, and the last field also ends with a comma.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "name:" + Name + ","
        + "type:" + Type + ","
        + "img:" + Img + ","
        + "scale:" + Scale + ","
        + "speed:" + Speed + ","
        + "hpCoefficient:" + HpCoefficient + ","
        + "attackCoefficient:" + AttackCoefficient + ","
        + "attackSpeedCoefficient:" + AttackSpeedCoefficient + ","
        + "skillList:" + Luban.StringUtil.CollectionToString(SkillList) + ","
        + "dropRate:" + DropRate + ","
        + "dropItemList:" + Luban.StringUtil.CollectionToString(DropItemList) + ","
        + "}";
    }
}
}
