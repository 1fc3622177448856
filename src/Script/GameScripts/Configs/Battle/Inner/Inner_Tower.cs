/*
 * Turns one JSON object describing a tower into a row of readonly fields: three strings, a set of
 * ints and one list of cost beans. Every key is type-checked before it is read, and the first
 * mismatch throws Luban.SerializationException. LevelCost is the only field holding nested beans,
 * so it is the only one ResolveRef touches.
 */
namespace cfg
{
public sealed class Tower : Luban.BeanBase
{
     public readonly int Type;
     public readonly string Name;
     public readonly string Desc;
     public readonly string Image;
     public readonly int Level;
     public readonly System.Collections.Generic.List<TypeItemValue> LevelCost;
     public readonly int DamageType;
     public readonly int Hp;
     public readonly int Defend;
     public readonly int Attack;
     public readonly int AttackSpeed;
     public readonly int AttackRange;
     public readonly int Skill;
     public readonly int SkillParam;

    public const int __ID__ = 81000169;

    /// <summary>
    /// Reads keys in declaration order. The level_cost array gets a list with capacity set to its
    /// Count, and every element must be a JSON object. So [] gives an empty list, while a number
    /// inside the array throws.
    /// </summary>
    public Tower(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["type"].IsNumber) { throw new Luban.SerializationException(); }  Type = (int)_buf["type"];
        if(!_buf["name"].IsString) { throw new Luban.SerializationException(); }  Name = (string)_buf["name"];
        if(!_buf["desc"].IsString) { throw new Luban.SerializationException(); }  Desc = (string)_buf["desc"];
        if(!_buf["image"].IsString) { throw new Luban.SerializationException(); }  Image = (string)_buf["image"];
        // Level and the int keys after it are only checked to be numbers. There is no range check,
        // so zero or negative values load without error.
        if(!_buf["level"].IsNumber) { throw new Luban.SerializationException(); }  Level = (int)_buf["level"];
        { var __json2 = _buf["level_cost"]; if(!__json2.IsArray) { throw new Luban.SerializationException(); } LevelCost = new System.Collections.Generic.List<TypeItemValue>(__json2.Count); foreach(SimpleJSON.JSONNode __e in __json2.Children) { TypeItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = TypeItemValue.DeserializeTypeItemValue(__e);  LevelCost.Add(__v); }   }
        if(!_buf["damage_type"].IsNumber) { throw new Luban.SerializationException(); }  DamageType = (int)_buf["damage_type"];
        if(!_buf["hp"].IsNumber) { throw new Luban.SerializationException(); }  Hp = (int)_buf["hp"];
        if(!_buf["defend"].IsNumber) { throw new Luban.SerializationException(); }  Defend = (int)_buf["defend"];
        if(!_buf["attack"].IsNumber) { throw new Luban.SerializationException(); }  Attack = (int)_buf["attack"];
        if(!_buf["attack_speed"].IsNumber) { throw new Luban.SerializationException(); }  AttackSpeed = (int)_buf["attack_speed"];
        if(!_buf["attack_range"].IsNumber) { throw new Luban.SerializationException(); }  AttackRange = (int)_buf["attack_range"];
        if(!_buf["skill"].IsNumber) { throw new Luban.SerializationException(); }  Skill = (int)_buf["skill"];
        if(!_buf["skill_param"].IsNumber) { throw new Luban.SerializationException(); }  SkillParam = (int)_buf["skill_param"];
    }

    /// <summary>
    /// Wraps the constructor without adding checks.
    /// </summary>
    public static Tower DeserializeTower(SimpleJSON.JSONNode _buf)
    {
        return new cfg.Tower(_buf);
    }

    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Runs during the Tables linking pass. The null-conditional call skips a null cost element.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        foreach (var _e in LevelCost) { _e?.ResolveRef(tables); }
    }

    /// <summary>
    /// Every field, including the last, is followed by a comma, so the text ends with ",}".
    /// LevelCost is printed through CollectionToString.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "type:" + Type + ","
        + "name:" + Name + ","
        + "desc:" + Desc + ","
        + "image:" + Image + ","
        + "level:" + Level + ","
        + "levelCost:" + Luban.StringUtil.CollectionToString(LevelCost) + ","
        + "damageType:" + DamageType + ","
        + "hp:" + Hp + ","
        + "defend:" + Defend + ","
        + "attack:" + Attack + ","
        + "attackSpeed:" + AttackSpeed + ","
        + "attackRange:" + AttackRange + ","
        + "skill:" + Skill + ","
        + "skillParam:" + SkillParam + ","
        + "}";
    }
}
}
