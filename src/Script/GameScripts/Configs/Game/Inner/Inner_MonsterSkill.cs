/*
 * Monster skill row: id and type numbers, a list of int parameters and a description string, read
 * from one JSON object. A missing key or wrong type throws a SerializationException.
 */
namespace cfg
{
public sealed class MonsterSkill : Luban.BeanBase
{
     public readonly int Id;
     public readonly int Type;
     public readonly System.Collections.Generic.List<int> SkillParams;
     public readonly string SkillDes;

    public const int __ID__ = 705609399;

    public MonsterSkill(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["id"].IsNumber) { throw new Luban.SerializationException(); }  Id = (int)_buf["id"];
        if(!_buf["type"].IsNumber) { throw new Luban.SerializationException(); }  Type = (int)_buf["type"];
        { var __json2 = _buf["skill_params"]; if(!__json2.IsArray) { throw new Luban.SerializationException(); } SkillParams = new System.Collections.Generic.List<int>(__json2.Count); foreach(SimpleJSON.JSONNode __e in __json2.Children) { int __v;  if(!__e.IsNumber) { throw new Luban.SerializationException(); }  __v = (int)__e;  SkillParams.Add(__v); }   }
        // skill_params above must be an array holding only numbers: one string element rejects the
        // row, and an empty array gives an empty list.
        if(!_buf["skill_des"].IsString) { throw new Luban.SerializationException(); }  SkillDes = (string)_buf["skill_des"];
    }

    public static MonsterSkill DeserializeMonsterSkill(SimpleJSON.JSONNode _buf)
    {
        return new cfg.MonsterSkill(_buf);
    }

    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty because the parameters are plain ints with nothing to resolve.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "type:" + Type + ","
        + "skillParams:" + Luban.StringUtil.CollectionToString(SkillParams) + ","
        + "skillDes:" + SkillDes + ","
        + "}";
    }
}
}
