/*
 * Read-only row of an achievement config table, built from one JSON object. Each field is
 * type-checked before it is read, and any field of the wrong JSON type throws
 * SerializationException, so a row is either fully built or not created. ResolveRef has nothing to
 * link, and ToString prints the fields.
 */
using Luban;
using SimpleJSON;
using System.Collections.Generic;

namespace cfg
{

public sealed class Achievement :  Luban.BeanBase 
{
    public Achievement(JSONNode _buf) 
    {
        // Fields are read in declaration order; "id": 5 sets Id to 5, while "id": "5" throws
        // because a string fails IsNumber. achievement_params must be an array whose elements are
        // all numbers, and the list is presized to its count.
        if(!_buf["id"].IsNumber) { throw new SerializationException(); }  Id = (int)_buf["id"]; 
        if(!_buf["name"].IsString) { throw new SerializationException(); }  Name = (string)_buf["name"]; 
        if(!_buf["type"].IsNumber) { throw new SerializationException(); }  Type = (int)_buf["type"]; 
        if(!_buf["quality"].IsNumber) { throw new SerializationException(); }  Quality = (int)_buf["quality"]; 
        {if(!_buf["achievement_params"].IsArray) { throw new SerializationException(); } AchievementParams = new System.Collections.Generic.List<int>(_buf["achievement_params"].Count); foreach(JSONNode _e in _buf["achievement_params"].Children) { int _v;  if(!_e.IsNumber) { throw new SerializationException(); }  _v = (int)_e;  AchievementParams.Add(_v); }}
        if(!_buf["effect_type"].IsNumber) { throw new SerializationException(); }  EffectType = (int)_buf["effect_type"]; 
        if(!_buf["effect_param"].IsNumber) { throw new SerializationException(); }  EffectParam = (int)_buf["effect_param"]; 
    }

    public static Achievement DeserializeAchievement(JSONNode _buf)
    {
        return new Achievement(_buf);
    }

    public readonly int Id;
    public readonly string Name;
    public readonly int Type;
    public readonly int Quality;
    public readonly System.Collections.Generic.List<int> AchievementParams;
    public readonly int EffectType;
    public readonly int EffectParam;
   

    /// <summary>
    /// Fixed type id returned by GetTypeId.
    /// </summary>
    public const int __ID__ = -879479025;
    public override int GetTypeId() => __ID__;

    public void ResolveRef(Tables tables)
    {
    }

    /// <summary>
    /// Output ends with a comma before the closing brace, as in "{ id:5,...,effectParam:2,}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "name:" + Name + ","
        + "type:" + Type + ","
        + "quality:" + Quality + ","
        + "achievementParams:" + Luban.StringUtil.CollectionToString(AchievementParams) + ","
        + "effectType:" + EffectType + ","
        + "effectParam:" + EffectParam + ","
        + "}";
    }
}

}
