/*
 * Turns off warning CS0105, which C# reports when a using directive appears more than once in the
 * same scope, for the rest of this file.
 */
#pragma warning disable 0105
using System;
using System.Collections.Generic;
using Luban;
using SimpleJSON;
namespace cfg
{
/// <summary>
/// 广告次数配置表
/// </summary>
public sealed class AdvEntry :  Luban.BeanBase 
{
    /// <summary>
    /// Builds one row from a JSON object by reading every field in the order written. Each value's
    /// JSON type is checked before it is read. The first key with the wrong type throws
    /// Luban.SerializationException, so the constructor never returns a half-filled object.
    /// </summary>
    public AdvEntry(SimpleJSON.JSONNode _buf) 
    {
        // "id" must be a JSON number. The JSONNode is then cast to int with SimpleJSON's explicit
        // numeric conversion.
        if(!_buf["id"].IsNumber) throw new Luban.SerializationException(); Id = (int)_buf["id"];
        // The block after this line requires "reward_list" to be a JSON array whose every element
        // is an object. Each element becomes a TypeItemValue in array order, and the list is
        // pre-sized to the array count. An empty array gives an empty list, not null. A single
        // non-object element throws and aborts the whole row.
        if(!_buf["type"].IsNumber) throw new Luban.SerializationException(); Type = (int)_buf["type"];
        {if(!_buf["reward_list"].IsArray) throw new Luban.SerializationException(); var array_reward_list = _buf["reward_list"].AsArray; RewardList = new System.Collections.Generic.List<TypeItemValue>(array_reward_list.Count); foreach(SimpleJSON.JSONNode _e in array_reward_list.Children) { TypeItemValue _v;  { if(!_e.IsObject) throw new Luban.SerializationException();  _v = TypeItemValue.DeserializeTypeItemValue(_e);  }  RewardList.Add(_v);} }
        // This line is reached only after every reward element has parsed. "value" and "count" are
        // plain numbers with no range check, so zero and negative values pass through unchanged.
        if(!_buf["value"].IsNumber) throw new Luban.SerializationException(); Value = (int)_buf["value"];
        if(!_buf["count"].IsNumber) throw new Luban.SerializationException(); Count = (int)_buf["count"];
        // "desc" must be a JSON string. A number stored under this key throws instead of being
        // converted to text.
        if(!_buf["desc"].IsString) throw new Luban.SerializationException(); Desc = (string)_buf["desc"];
    }

    /// <summary>
    /// Static factory that only forwards to the constructor, so callers get the same validation and
    /// the same exception on bad input.
    /// </summary>
    public static AdvEntry DeserializeAdvEntry(SimpleJSON.JSONNode _buf)
    {
        return new AdvEntry(_buf);
    }

    /// <summary>
    /// 序号
    /// </summary>
    public readonly int Id;
    /// <summary>
    /// 广告分类
    /// </summary>
    public readonly int Type;
    /// <summary>
    /// 奖励列表
    /// </summary>
    public readonly System.Collections.Generic.List<TypeItemValue> RewardList;
    /// <summary>
    /// 广告对应特殊传参
    /// </summary>
    public readonly int Value;
    /// <summary>
    /// 广告可看次数
    /// </summary>
    public readonly int Count;
    /// <summary>
    /// 描述
    /// </summary>
    public readonly string Desc;
   
    /// <summary>
    /// Constant returned by GetTypeId. Every class in this file declares a different value, so the
    /// id distinguishes the row types behind a BeanBase reference.
    /// </summary>
    public const int __ID__ = -680035425;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Passes the Tables to each reward so it can resolve its own references. The ?. skips null
    /// elements. RewardList itself is always non-null once the constructor has returned.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        foreach(var _e in RewardList) { _e?.ResolveRef(tables); }
    }

    /// <summary>
    /// Builds a debug string. The keys are camelCase, such as rewardList, not the snake_case JSON
    /// keys, and every field is followed by a comma, including the last. For example, a row with id
    /// 1 starts "{ id:1,type:...". Lists are formatted by Luban.StringUtil.CollectionToString.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "type:" + Type + ","
        + "rewardList:" + Luban.StringUtil.CollectionToString(RewardList) + ","
        + "value:" + Value + ","
        + "count:" + Count + ","
        + "desc:" + Desc + ","
        + "}";
    }
}

}
namespace cfg
{


/// <summary>
/// 科技配置表
/// </summary>
public sealed class CoreTech :  Luban.BeanBase 
{
    /// <summary>
    /// Parses one row with a mix of scalars, a cost list, one nested attribute object and a list of
    /// raw integer parameters. Any type mismatch throws Luban.SerializationException before the
    /// object exists.
    /// </summary>
    public CoreTech(SimpleJSON.JSONNode _buf) 
    {
        // This key is "Id" with a capital I, unlike the lowercase "id" used by the other row
        // types. SimpleJSON object keys match case-sensitively, so a lowercase key here fails the
        // number check.
        if(!_buf["Id"].IsNumber) throw new Luban.SerializationException(); Id = (int)_buf["Id"];
        if(!_buf["tower_count"].IsNumber) throw new Luban.SerializationException(); TowerCount = (int)_buf["tower_count"];
        // "level_need" is read before the cost list that follows. Next, "attribute" must be a
        // single JSON object, parsed as one ItemValue rather than the TypeItemValue used for the
        // costs.
        if(!_buf["level_need"].IsNumber) throw new Luban.SerializationException(); LevelNeed = (int)_buf["level_need"];
        {if(!_buf["level_cost"].IsArray) throw new Luban.SerializationException(); var array_level_cost = _buf["level_cost"].AsArray; LevelCost = new System.Collections.Generic.List<TypeItemValue>(array_level_cost.Count); foreach(SimpleJSON.JSONNode _e in array_level_cost.Children) { TypeItemValue _v;  { if(!_e.IsObject) throw new Luban.SerializationException();  _v = TypeItemValue.DeserializeTypeItemValue(_e);  }  LevelCost.Add(_v);} }
        { if(!_buf["attribute"].IsObject) { throw new Luban.SerializationException(); }  Attribute = ItemValue.DeserializeItemValue(_buf["attribute"]); }
        // "skill" comes after the attribute. The following "skill_params" array holds bare
        // numbers: each element must be a JSON number, and an object element throws.
        if(!_buf["skill"].IsNumber) throw new Luban.SerializationException(); Skill = (int)_buf["skill"];
        {if(!_buf["skill_params"].IsArray) throw new Luban.SerializationException(); var array_skill_params = _buf["skill_params"].AsArray; SkillParams = new System.Collections.Generic.List<int>(array_skill_params.Count); foreach(SimpleJSON.JSONNode _e in array_skill_params.Children) { int _v;   if(!_e.IsNumber) throw new Luban.SerializationException();  _v = (int)_e;  SkillParams.Add(_v);} }
    }

    /// <summary>
    /// Static factory that delegates to the constructor.
    /// </summary>
    public static CoreTech DeserializeCoreTech(SimpleJSON.JSONNode _buf)
    {
        return new CoreTech(_buf);
    }

    /// <summary>
    /// 规范化id
    /// </summary>
    public readonly int Id;
    /// <summary>
    /// 塔位置
    /// </summary>
    public readonly int TowerCount;
    /// <summary>
    /// 升级需要等级
    /// </summary>
    public readonly int LevelNeed;
    /// <summary>
    /// 升级需要消耗
    /// </summary>
    public readonly System.Collections.Generic.List<TypeItemValue> LevelCost;
    /// <summary>
    /// 属性
    /// </summary>
    public readonly ItemValue Attribute;
    /// <summary>
    /// 特殊效果技能id
    /// </summary>
    public readonly int Skill;
    /// <summary>
    /// 技能参数
    /// </summary>
    public readonly System.Collections.Generic.List<int> SkillParams;
   
    /// <summary>
    /// Type id constant for this row class, returned unchanged by GetTypeId.
    /// </summary>
    public const int __ID__ = -402529547;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Resolves the LevelCost entries first and then Attribute. SkillParams holds plain ints, so it
    /// has nothing to resolve.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        foreach(var _e in LevelCost) { _e?.ResolveRef(tables); }
        Attribute?.ResolveRef(tables);
    }

    /// <summary>
    /// Attribute is appended through its own ToString. If it were null, C# string concatenation
    /// would insert an empty string rather than throw.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Id:" + Id + ","
        + "towerCount:" + TowerCount + ","
        + "levelNeed:" + LevelNeed + ","
        + "levelCost:" + Luban.StringUtil.CollectionToString(LevelCost) + ","
        + "attribute:" + Attribute + ","
        + "skill:" + Skill + ","
        + "skillParams:" + Luban.StringUtil.CollectionToString(SkillParams) + ","
        + "}";
    }
}

}
namespace cfg
{


/// <summary>
/// 二级系统-签到系统表
/// </summary>
public sealed class DailyLogin :  Luban.BeanBase 
{
    /// <summary>
    /// Parses a sign-in row: three numbers followed by a reward list of TypeItemValue objects. A
    /// wrong JSON type on any key throws Luban.SerializationException.
    /// </summary>
    public DailyLogin(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["id"].IsNumber) throw new Luban.SerializationException(); Id = (int)_buf["id"];
        if(!_buf["round"].IsNumber) throw new Luban.SerializationException(); Round = (int)_buf["round"];
        // "round" and "day" are stored as read. Nothing here checks that day fits within a round
        // or that the pair is unique across rows.
        if(!_buf["day"].IsNumber) throw new Luban.SerializationException(); Day = (int)_buf["day"];
        {if(!_buf["reward_list"].IsArray) throw new Luban.SerializationException(); var array_reward_list = _buf["reward_list"].AsArray; RewardList = new System.Collections.Generic.List<TypeItemValue>(array_reward_list.Count); foreach(SimpleJSON.JSONNode _e in array_reward_list.Children) { TypeItemValue _v;  { if(!_e.IsObject) throw new Luban.SerializationException();  _v = TypeItemValue.DeserializeTypeItemValue(_e);  }  RewardList.Add(_v);} }
    }

    /// <summary>
    /// Static factory forwarding to the constructor.
    /// </summary>
    public static DailyLogin DeserializeDailyLogin(SimpleJSON.JSONNode _buf)
    {
        return new DailyLogin(_buf);
    }

    /// <summary>
    /// 规范ID
    /// </summary>
    public readonly int Id;
    /// <summary>
    /// 第几轮签到
    /// </summary>
    public readonly int Round;
    /// <summary>
    /// 本轮第几天
    /// </summary>
    public readonly int Day;
    /// <summary>
    /// 奖励列表
    /// </summary>
    public readonly System.Collections.Generic.List<TypeItemValue> RewardList;
   
    public const int __ID__ = -792075024;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Only RewardList holds beans with references. Each non-null element receives the Tables.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        foreach(var _e in RewardList) { _e?.ResolveRef(tables); }
    }

    /// <summary>
    /// Example: Id 5, Round 1 and Day 5 produce "{ id:5,round:1,day:5,rewardList:", then the
    /// formatted list and ",}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "round:" + Round + ","
        + "day:" + Day + ","
        + "rewardList:" + Luban.StringUtil.CollectionToString(RewardList) + ","
        + "}";
    }
}

}
namespace cfg
{


/// <summary>
/// 累计登录奖励
/// </summary>
public sealed class DailyLoginCumulative :  Luban.BeanBase 
{
    /// <summary>
    /// Parses a cumulative-login row with an id, a day count and a reward list. All three keys are
    /// required and type-checked, in that order.
    /// </summary>
    public DailyLoginCumulative(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["id"].IsNumber) throw new Luban.SerializationException(); Id = (int)_buf["id"];
        // "count" has no range check, so a zero or negative count is accepted as written.
        if(!_buf["count"].IsNumber) throw new Luban.SerializationException(); Count = (int)_buf["count"];
        {if(!_buf["reward_list"].IsArray) throw new Luban.SerializationException(); var array_reward_list = _buf["reward_list"].AsArray; RewardList = new System.Collections.Generic.List<TypeItemValue>(array_reward_list.Count); foreach(SimpleJSON.JSONNode _e in array_reward_list.Children) { TypeItemValue _v;  { if(!_e.IsObject) throw new Luban.SerializationException();  _v = TypeItemValue.DeserializeTypeItemValue(_e);  }  RewardList.Add(_v);} }
    }

    /// <summary>
    /// Static factory forwarding to the constructor.
    /// </summary>
    public static DailyLoginCumulative DeserializeDailyLoginCumulative(SimpleJSON.JSONNode _buf)
    {
        return new DailyLoginCumulative(_buf);
    }

    /// <summary>
    /// 规范ID
    /// </summary>
    public readonly int Id;
    /// <summary>
    /// 累积天数
    /// </summary>
    public readonly int Count;
    /// <summary>
    /// 奖励列表
    /// </summary>
    public readonly System.Collections.Generic.List<TypeItemValue> RewardList;
   
    public const int __ID__ = 1200987651;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Forwards the Tables to each non-null reward. There are no other bean fields.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        foreach(var _e in RewardList) { _e?.ResolveRef(tables); }
    }

    /// <summary>
    /// Produces a string such as "{ id:2,count:7,rewardList:...,}", with a trailing comma after the
    /// last field.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "count:" + Count + ","
        + "rewardList:" + Luban.StringUtil.CollectionToString(RewardList) + ","
        + "}";
    }
}

}
namespace cfg
{


/// <summary>
/// 每日任务表
/// </summary>
public sealed class DailyTask :  Luban.BeanBase 
{
    /// <summary>
    /// Parses a daily task row. The id, type and progress target are read first, then the reward
    /// list, then the jump target.
    /// </summary>
    public DailyTask(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["id"].IsNumber) throw new Luban.SerializationException(); Id = (int)_buf["id"];
        if(!_buf["type"].IsNumber) throw new Luban.SerializationException(); Type = (int)_buf["type"];
        if(!_buf["value"].IsNumber) throw new Luban.SerializationException(); Value = (int)_buf["value"];
        {if(!_buf["reward_list"].IsArray) throw new Luban.SerializationException(); var array_reward_list = _buf["reward_list"].AsArray; RewardList = new System.Collections.Generic.List<TypeItemValue>(array_reward_list.Count); foreach(SimpleJSON.JSONNode _e in array_reward_list.Children) { TypeItemValue _v;  { if(!_e.IsObject) throw new Luban.SerializationException();  _v = TypeItemValue.DeserializeTypeItemValue(_e);  }  RewardList.Add(_v);} }
        // "func_id" is read only after the whole reward list has parsed, so a bad reward element
        // throws before this key is examined.
        if(!_buf["func_id"].IsNumber) throw new Luban.SerializationException(); FuncId = (int)_buf["func_id"];
    }

    /// <summary>
    /// Static factory forwarding to the constructor.
    /// </summary>
    public static DailyTask DeserializeDailyTask(SimpleJSON.JSONNode _buf)
    {
        return new DailyTask(_buf);
    }

    /// <summary>
    /// Row id read from the "id" key, with no uniqueness check inside this class.
    /// </summary>
    public readonly int Id;
    /// <summary>
    /// 任务类型
    /// </summary>
    public readonly int Type;
    /// <summary>
    /// 进度
    /// </summary>
    public readonly int Value;
    /// <summary>
    /// 奖励列表
    /// </summary>
    public readonly System.Collections.Generic.List<TypeItemValue> RewardList;
    /// <summary>
    /// 任务跳转
    /// </summary>
    public readonly int FuncId;
   
    public const int __ID__ = 805958430;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Resolves each non-null reward against the Tables. The scalar fields need no resolution.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        foreach(var _e in RewardList) { _e?.ResolveRef(tables); }
    }

    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "type:" + Type + ","
        + "value:" + Value + ","
        + "rewardList:" + Luban.StringUtil.CollectionToString(RewardList) + ","
        + "funcId:" + FuncId + ","
        + "}";
    }
}

}
namespace cfg
{


/// <summary>
/// 无尽模式静态参数表
/// </summary>
public sealed class EndlessBase :  Luban.BeanBase 
{
    /// <summary>
    /// Reads the endless-mode parameters. All five keys are PascalCase and must be JSON numbers.
    /// There are no nested beans, which is why ResolveRef below has an empty body.
    /// </summary>
    public EndlessBase(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["InitLevel"].IsNumber) throw new Luban.SerializationException(); InitLevel = (int)_buf["InitLevel"];
        if(!_buf["AttributeRate"].IsNumber) throw new Luban.SerializationException(); AttributeRate = (int)_buf["AttributeRate"];
        if(!_buf["BossWaveInterval"].IsNumber) throw new Luban.SerializationException(); BossWaveInterval = (int)_buf["BossWaveInterval"];
        if(!_buf["BossWaveIntervalExtra"].IsNumber) throw new Luban.SerializationException(); BossWaveIntervalExtra = (int)_buf["BossWaveIntervalExtra"];
        // BossDamageRate is kept as the raw integer from the JSON. No scaling is applied in this
        // class.
        if(!_buf["BossDamageRate"].IsNumber) throw new Luban.SerializationException(); BossDamageRate = (int)_buf["BossDamageRate"];
    }

    /// <summary>
    /// Static factory forwarding to the constructor.
    /// </summary>
    public static EndlessBase DeserializeEndlessBase(SimpleJSON.JSONNode _buf)
    {
        return new EndlessBase(_buf);
    }

    /// <summary>
    /// 起始等级
    /// </summary>
    public readonly int InitLevel;
    /// <summary>
    /// 属性提升间隔
    /// </summary>
    public readonly int AttributeRate;
    /// <summary>
    /// BOSS波次间隔
    /// </summary>
    public readonly int BossWaveInterval;
    /// <summary>
    /// BOSS波次间隔
    /// </summary>
    public readonly int BossWaveIntervalExtra;
    /// <summary>
    /// 在防守成功后，且该波次不是Boss波，出生在角落的boss波次增伤系数是此值的 10%
    /// </summary>
    public readonly int BossDamageRate;
   
    public const int __ID__ = -2139894331;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Intentionally empty: this row has only int fields, so there are no references to resolve.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
    }

    /// <summary>
    /// Keys keep their PascalCase here. For example, 1, 10, 5, 0 and 20 give "{
    /// InitLevel:1,AttributeRate:10,BossWaveInterval:5,BossWaveIntervalExtra:0,BossDamageRate:20,}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "InitLevel:" + InitLevel + ","
        + "AttributeRate:" + AttributeRate + ","
        + "BossWaveInterval:" + BossWaveInterval + ","
        + "BossWaveIntervalExtra:" + BossWaveIntervalExtra + ","
        + "BossDamageRate:" + BossDamageRate + ","
        + "}";
    }
}

}
namespace cfg
{


/// <summary>
/// 无尽模式强化条目表
/// </summary>
public sealed class EndlessEntry :  Luban.BeanBase 
{
    /// <summary>
    /// Parses a strengthen entry: eight numeric fields and then the icon string. Every key is
    /// mandatory, and the first mismatched type throws Luban.SerializationException.
    /// </summary>
    public EndlessEntry(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["entry_id"].IsNumber) throw new Luban.SerializationException(); EntryId = (int)_buf["entry_id"];
        if(!_buf["lib_id"].IsNumber) throw new Luban.SerializationException(); LibId = (int)_buf["lib_id"];
        // "tower_type" accepts any int, including negative values, because only the JSON type is
        // checked.
        if(!_buf["tower_type"].IsNumber) throw new Luban.SerializationException(); TowerType = (int)_buf["tower_type"];
        // "rate" is stored as an integer weight. No normalisation or sum check against other
        // entries happens here.
        if(!_buf["rate"].IsNumber) throw new Luban.SerializationException(); Rate = (int)_buf["rate"];
        if(!_buf["effect_type"].IsNumber) throw new Luban.SerializationException(); EffectType = (int)_buf["effect_type"];
        if(!_buf["quality"].IsNumber) throw new Luban.SerializationException(); Quality = (int)_buf["quality"];
        if(!_buf["effect_value"].IsNumber) throw new Luban.SerializationException(); EffectValue = (int)_buf["effect_value"];
        if(!_buf["max_count"].IsNumber) throw new Luban.SerializationException(); MaxCount = (int)_buf["max_count"];
        // "icon" must be a JSON string. A missing or numeric icon fails the row.
        if(!_buf["icon"].IsString) throw new Luban.SerializationException(); Icon = (string)_buf["icon"];
    }

    /// <summary>
    /// Static factory forwarding to the constructor.
    /// </summary>
    public static EndlessEntry DeserializeEndlessEntry(SimpleJSON.JSONNode _buf)
    {
        return new EndlessEntry(_buf);
    }

    /// <summary>
    /// 强化条目id
    /// </summary>
    public readonly int EntryId;
    /// <summary>
    /// 强化库id
    /// </summary>
    public readonly int LibId;
    /// <summary>
    /// 强化对应塔类型，强化为限定塔强化，设置为-1
    /// </summary>
    public readonly int TowerType;
    /// <summary>
    /// 概率
    /// </summary>
    public readonly int Rate;
    /// <summary>
    /// 强化类型
    /// </summary>
    public readonly int EffectType;
    /// <summary>
    /// 品质
    /// </summary>
    public readonly int Quality;
    /// <summary>
    /// 强化作用参数
    /// </summary>
    public readonly int EffectValue;
    /// <summary>
    /// 最大可选数量
    /// </summary>
    public readonly int MaxCount;
    /// <summary>
    /// 强化图标
    /// </summary>
    public readonly string Icon;
   
    public const int __ID__ = -1909055490;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty because every field is a scalar or a string.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
    }

    /// <summary>
    /// Lists the nine fields in constructor order with camelCase keys. Icon is printed as-is, so a
    /// null icon would appear as "icon:,".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "entryId:" + EntryId + ","
        + "libId:" + LibId + ","
        + "towerType:" + TowerType + ","
        + "rate:" + Rate + ","
        + "effectType:" + EffectType + ","
        + "quality:" + Quality + ","
        + "effectValue:" + EffectValue + ","
        + "maxCount:" + MaxCount + ","
        + "icon:" + Icon + ","
        + "}";
    }
}

}
namespace cfg
{


/// <summary>
/// 无尽模式强化库，抽取加权从库中随机选择条目
/// </summary>
public sealed class EndlessEntryLib :  Luban.BeanBase 
{
    /// <summary>
    /// Parses a library row of two numbers: the library id and its weight.
    /// </summary>
    public EndlessEntryLib(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["lib_id"].IsNumber) throw new Luban.SerializationException(); LibId = (int)_buf["lib_id"];
        if(!_buf["rate"].IsNumber) throw new Luban.SerializationException(); Rate = (int)_buf["rate"];
    }

    public static EndlessEntryLib DeserializeEndlessEntryLib(SimpleJSON.JSONNode _buf)
    {
        return new EndlessEntryLib(_buf);
    }

    /// <summary>
    /// Library id read from the "lib_id" key. EndlessEntry rows carry the same key name.
    /// </summary>
    public readonly int LibId;
    /// <summary>
    /// 概率
    /// </summary>
    public readonly int Rate;
   
    public const int __ID__ = 1284907431;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Nothing to resolve, since both fields are ints.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
    }

    /// <summary>
    /// Example: LibId 2 and Rate 50 give "{ libId:2,rate:50,}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "libId:" + LibId + ","
        + "rate:" + Rate + ","
        + "}";
    }
}

}
namespace cfg
{


/// <summary>
/// 无尽模式 - 波次表
/// </summary>
public sealed class EndlessWave :  Luban.BeanBase 
{
    /// <summary>
    /// Parses a wave row containing four integer lists, four scalars and a reward list. Each list
    /// is required, must be a JSON array and is built in array order, so an empty array yields an
    /// empty, non-null list. The integer lists reject any non-number element.
    /// </summary>
    public EndlessWave(SimpleJSON.JSONNode _buf) 
    {
        {if(!_buf["wave_span"].IsArray) throw new Luban.SerializationException(); var array_wave_span = _buf["wave_span"].AsArray; WaveSpan = new System.Collections.Generic.List<int>(array_wave_span.Count); foreach(SimpleJSON.JSONNode _e in array_wave_span.Children) { int _v;   if(!_e.IsNumber) throw new Luban.SerializationException();  _v = (int)_e;  WaveSpan.Add(_v);} }
        // "exp" is read between the two integer lists. "damage_reduction" follows as another array
        // of numbers, and its length is not tied to any other field.
        if(!_buf["exp"].IsNumber) throw new Luban.SerializationException(); Exp = (int)_buf["exp"];
        {if(!_buf["damage_reduction"].IsArray) throw new Luban.SerializationException(); var array_damage_reduction = _buf["damage_reduction"].AsArray; DamageReduction = new System.Collections.Generic.List<int>(array_damage_reduction.Count); foreach(SimpleJSON.JSONNode _e in array_damage_reduction.Children) { int _v;   if(!_e.IsNumber) throw new Luban.SerializationException();  _v = (int)_e;  DamageReduction.Add(_v);} }
        // "monster_count" is a single number, independent of how many ids monster_list and
        // boss_list contain.
        if(!_buf["monster_count"].IsNumber) throw new Luban.SerializationException(); MonsterCount = (int)_buf["monster_count"];
        {if(!_buf["monster_list"].IsArray) throw new Luban.SerializationException(); var array_monster_list = _buf["monster_list"].AsArray; MonsterList = new System.Collections.Generic.List<int>(array_monster_list.Count); foreach(SimpleJSON.JSONNode _e in array_monster_list.Children) { int _v;   if(!_e.IsNumber) throw new Luban.SerializationException();  _v = (int)_e;  MonsterList.Add(_v);} }
        {if(!_buf["boss_list"].IsArray) throw new Luban.SerializationException(); var array_boss_list = _buf["boss_list"].AsArray; BossList = new System.Collections.Generic.List<int>(array_boss_list.Count); foreach(SimpleJSON.JSONNode _e in array_boss_list.Children) { int _v;   if(!_e.IsNumber) throw new Luban.SerializationException();  _v = (int)_e;  BossList.Add(_v);} }
        // The two refresh values are read after both monster id lists. The rewards array that
        // follows must contain JSON objects only.
        if(!_buf["refresh_count"].IsNumber) throw new Luban.SerializationException(); RefreshCount = (int)_buf["refresh_count"];
        if(!_buf["refresh_interval"].IsNumber) throw new Luban.SerializationException(); RefreshInterval = (int)_buf["refresh_interval"];
        {if(!_buf["rewards"].IsArray) throw new Luban.SerializationException(); var array_rewards = _buf["rewards"].AsArray; Rewards = new System.Collections.Generic.List<TypeItemValue>(array_rewards.Count); foreach(SimpleJSON.JSONNode _e in array_rewards.Children) { TypeItemValue _v;  { if(!_e.IsObject) throw new Luban.SerializationException();  _v = TypeItemValue.DeserializeTypeItemValue(_e);  }  Rewards.Add(_v);} }
    }

    /// <summary>
    /// Static factory forwarding to the constructor.
    /// </summary>
    public static EndlessWave DeserializeEndlessWave(SimpleJSON.JSONNode _buf)
    {
        return new EndlessWave(_buf);
    }

    /// <summary>
    /// 波次间隔，每一波的间隔时间
    /// </summary>
    public readonly System.Collections.Generic.List<int> WaveSpan;
    /// <summary>
    /// 击杀怪物时获取的经验
    /// </summary>
    public readonly int Exp;
    /// <summary>
    /// 伤害减少，按玩家来
    /// </summary>
    public readonly System.Collections.Generic.List<int> DamageReduction;
    /// <summary>
    /// 刷怪数量
    /// </summary>
    public readonly int MonsterCount;
    /// <summary>
    /// 普通怪列表
    /// </summary>
    public readonly System.Collections.Generic.List<int> MonsterList;
    /// <summary>
    /// BOSS列表
    /// </summary>
    public readonly System.Collections.Generic.List<int> BossList;
    /// <summary>
    /// 刷新次数，每次刷新波次间隔时间
    /// </summary>
    public readonly int RefreshCount;
    /// <summary>
    /// 刷新时间间隔，单位秒
    /// </summary>
    public readonly int RefreshInterval;
    /// <summary>
    /// 波次奖励，该波次刷怪完后，下一波前发放奖励，然后显示该波次通关
    /// </summary>
    public readonly System.Collections.Generic.List<TypeItemValue> Rewards;
   
    public const int __ID__ = -2139268627;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Only Rewards contains beans. WaveSpan, DamageReduction, MonsterList and BossList are plain
    /// int lists and are left untouched.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        foreach(var _e in Rewards) { _e?.ResolveRef(tables); }
    }

    /// <summary>
    /// Each of the five lists goes through Luban.StringUtil.CollectionToString. Fields are printed
    /// in constructor order, each followed by a comma.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "waveSpan:" + Luban.StringUtil.CollectionToString(WaveSpan) + ","
        + "exp:" + Exp + ","
        + "damageReduction:" + Luban.StringUtil.CollectionToString(DamageReduction) + ","
        + "monsterCount:" + MonsterCount + ","
        + "monsterList:" + Luban.StringUtil.CollectionToString(MonsterList) + ","
        + "bossList:" + Luban.StringUtil.CollectionToString(BossList) + ","
        + "refreshCount:" + RefreshCount + ","
        + "refreshInterval:" + RefreshInterval + ","
        + "rewards:" + Luban.StringUtil.CollectionToString(Rewards) + ","
        + "}";
    }
}

}
namespace cfg
{


/// <summary>
/// 装备配置
/// </summary>
public sealed class Equip :  Luban.BeanBase 
{
    /// <summary>
    /// Parses an equipment row. Its scalar fields include the name string, and its three lists
    /// (base attributes, advance costs and entry pool) all hold ItemValue objects rather than
    /// TypeItemValue.
    /// </summary>
    public Equip(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["id"].IsNumber) throw new Luban.SerializationException(); Id = (int)_buf["id"];
        // "name" must be a JSON string. A number here throws instead of being converted.
        if(!_buf["name"].IsString) throw new Luban.SerializationException(); Name = (string)_buf["name"];
        if(!_buf["type"].IsNumber) throw new Luban.SerializationException(); Type = (int)_buf["type"];
        if(!_buf["tower_limit"].IsNumber) throw new Luban.SerializationException(); TowerLimit = (int)_buf["tower_limit"];
        if(!_buf["quality"].IsNumber) throw new Luban.SerializationException(); Quality = (int)_buf["quality"];
        // "level_limit" is read before the lists. The first list, "base_attribute", must be an
        // array of JSON objects.
        if(!_buf["level_limit"].IsNumber) throw new Luban.SerializationException(); LevelLimit = (int)_buf["level_limit"];
        {if(!_buf["base_attribute"].IsArray) throw new Luban.SerializationException(); var array_base_attribute = _buf["base_attribute"].AsArray; BaseAttribute = new System.Collections.Generic.List<ItemValue>(array_base_attribute.Count); foreach(SimpleJSON.JSONNode _e in array_base_attribute.Children) { ItemValue _v;  { if(!_e.IsObject) throw new Luban.SerializationException();  _v = ItemValue.DeserializeItemValue(_e);  }  BaseAttribute.Add(_v);} }
        // "advance_id" sits between base_attribute and advance_cost. The two lists after it,
        // "advance_cost" and "entry_dic", are also arrays of objects, and entry_dic is a list
        // despite its key name.
        if(!_buf["advance_id"].IsNumber) throw new Luban.SerializationException(); AdvanceId = (int)_buf["advance_id"];
        {if(!_buf["advance_cost"].IsArray) throw new Luban.SerializationException(); var array_advance_cost = _buf["advance_cost"].AsArray; AdvanceCost = new System.Collections.Generic.List<ItemValue>(array_advance_cost.Count); foreach(SimpleJSON.JSONNode _e in array_advance_cost.Children) { ItemValue _v;  { if(!_e.IsObject) throw new Luban.SerializationException();  _v = ItemValue.DeserializeItemValue(_e);  }  AdvanceCost.Add(_v);} }
        {if(!_buf["entry_dic"].IsArray) throw new Luban.SerializationException(); var array_entry_dic = _buf["entry_dic"].AsArray; EntryDic = new System.Collections.Generic.List<ItemValue>(array_entry_dic.Count); foreach(SimpleJSON.JSONNode _e in array_entry_dic.Children) { ItemValue _v;  { if(!_e.IsObject) throw new Luban.SerializationException();  _v = ItemValue.DeserializeItemValue(_e);  }  EntryDic.Add(_v);} }
    }

    /// <summary>
    /// Static factory forwarding to the constructor.
    /// </summary>
    public static Equip DeserializeEquip(SimpleJSON.JSONNode _buf)
    {
        return new Equip(_buf);
    }

    /// <summary>
    /// ID
    /// </summary>
    public readonly int Id;
    /// <summary>
    /// 名字
    /// </summary>
    public readonly string Name;
    /// <summary>
    /// 位置
    /// </summary>
    public readonly int Type;
    /// <summary>
    /// 绑定塔ID
    /// </summary>
    public readonly int TowerLimit;
    /// <summary>
    /// 品质
    /// </summary>
    public readonly int Quality;
    /// <summary>
    /// 解锁玩家等级
    /// </summary>
    public readonly int LevelLimit;
    /// <summary>
    /// 初始属性
    /// </summary>
    public readonly System.Collections.Generic.List<ItemValue> BaseAttribute;
    /// <summary>
    /// 进阶表id
    /// </summary>
    public readonly int AdvanceId;
    /// <summary>
    /// 进阶所需要的材料和数量
    /// </summary>
    public readonly System.Collections.Generic.List<ItemValue> AdvanceCost;
    /// <summary>
    /// 初始词条库
    /// </summary>
    public readonly System.Collections.Generic.List<ItemValue> EntryDic;
   
    public const int __ID__ = 67205136;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Resolves BaseAttribute, then AdvanceCost, then EntryDic, skipping null elements in each.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        foreach(var _e in BaseAttribute) { _e?.ResolveRef(tables); }
        foreach(var _e in AdvanceCost) { _e?.ResolveRef(tables); }
        foreach(var _e in EntryDic) { _e?.ResolveRef(tables); }
    }

    /// <summary>
    /// Prints all ten fields in constructor order. Name is inserted as-is, and the three ItemValue
    /// lists are formatted by CollectionToString.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "name:" + Name + ","
        + "type:" + Type + ","
        + "towerLimit:" + TowerLimit + ","
        + "quality:" + Quality + ","
        + "levelLimit:" + LevelLimit + ","
        + "baseAttribute:" + Luban.StringUtil.CollectionToString(BaseAttribute) + ","
        + "advanceId:" + AdvanceId + ","
        + "advanceCost:" + Luban.StringUtil.CollectionToString(AdvanceCost) + ","
        + "entryDic:" + Luban.StringUtil.CollectionToString(EntryDic) + ","
        + "}";
    }
}

}
namespace cfg
{


/// <summary>
/// 装备强化条目词条库
/// </summary>
public sealed class EquipEntry :  Luban.BeanBase 
{
    /// <summary>
    /// Parses one weighted entry of an entry library. The four numbers are read first, then
    /// "used_params", which must be an array of numbers.
    /// </summary>
    public EquipEntry(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["lib_id"].IsNumber) throw new Luban.SerializationException(); LibId = (int)_buf["lib_id"];
        if(!_buf["rate"].IsNumber) throw new Luban.SerializationException(); Rate = (int)_buf["rate"];
        // "entry_id" is read after "lib_id" and "rate". No uniqueness or pairing check against
        // other rows is made here.
        if(!_buf["entry_id"].IsNumber) throw new Luban.SerializationException(); EntryId = (int)_buf["entry_id"];
        // "type" is the last scalar. Each "used_params" element that follows must be a JSON
        // number, and the list keeps array order.
        if(!_buf["type"].IsNumber) throw new Luban.SerializationException(); Type = (int)_buf["type"];
        {if(!_buf["used_params"].IsArray) throw new Luban.SerializationException(); var array_used_params = _buf["used_params"].AsArray; UsedParams = new System.Collections.Generic.List<int>(array_used_params.Count); foreach(SimpleJSON.JSONNode _e in array_used_params.Children) { int _v;   if(!_e.IsNumber) throw new Luban.SerializationException();  _v = (int)_e;  UsedParams.Add(_v);} }
    }

    /// <summary>
    /// Static factory forwarding to the constructor.
    /// </summary>
    public static EquipEntry DeserializeEquipEntry(SimpleJSON.JSONNode _buf)
    {
        return new EquipEntry(_buf);
    }

    /// <summary>
    /// 词条库ID
    /// </summary>
    public readonly int LibId;
    /// <summary>
    /// 权重
    /// </summary>
    public readonly int Rate;
    /// <summary>
    /// 词条ID
    /// </summary>
    public readonly int EntryId;
    /// <summary>
    /// 词条类型
    /// </summary>
    public readonly int Type;
    /// <summary>
    /// 对应参数
    /// </summary>
    public readonly System.Collections.Generic.List<int> UsedParams;
   
    public const int __ID__ = 964110914;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty because UsedParams holds plain ints and all other fields are scalars.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
    }

    /// <summary>
    /// Example: LibId 1, Rate 30, EntryId 7 and Type 2 start the string "{
    /// libId:1,rate:30,entryId:7,type:2,usedParams:" and then add the formatted list.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "libId:" + LibId + ","
        + "rate:" + Rate + ","
        + "entryId:" + EntryId + ","
        + "type:" + Type + ","
        + "usedParams:" + Luban.StringUtil.CollectionToString(UsedParams) + ","
        + "}";
    }
}

}
namespace cfg
{


/// <summary>
/// 装备升级配置
/// </summary>
public sealed class EquipLevel :  Luban.BeanBase 
{
    /// <summary>
    /// Parses an upgrade row keyed by slot type and level. It then reads a cost list of
    /// TypeItemValue and an attribute list of ItemValue, and both arrays must contain only JSON
    /// objects.
    /// </summary>
    public EquipLevel(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["type"].IsNumber) throw new Luban.SerializationException(); Type = (int)_buf["type"];
        // "level" is stored as read. Nothing here checks that type and level together are unique.
        if(!_buf["level"].IsNumber) throw new Luban.SerializationException(); Level = (int)_buf["level"];
        {if(!_buf["upgrade_cost"].IsArray) throw new Luban.SerializationException(); var array_upgrade_cost = _buf["upgrade_cost"].AsArray; UpgradeCost = new System.Collections.Generic.List<TypeItemValue>(array_upgrade_cost.Count); foreach(SimpleJSON.JSONNode _e in array_upgrade_cost.Children) { TypeItemValue _v;  { if(!_e.IsObject) throw new Luban.SerializationException();  _v = TypeItemValue.DeserializeTypeItemValue(_e);  }  UpgradeCost.Add(_v);} }
        {if(!_buf["grow_attribute"].IsArray) throw new Luban.SerializationException(); var array_grow_attribute = _buf["grow_attribute"].AsArray; GrowAttribute = new System.Collections.Generic.List<ItemValue>(array_grow_attribute.Count); foreach(SimpleJSON.JSONNode _e in array_grow_attribute.Children) { ItemValue _v;  { if(!_e.IsObject) throw new Luban.SerializationException();  _v = ItemValue.DeserializeItemValue(_e);  }  GrowAttribute.Add(_v);} }
    }

    /// <summary>
    /// Static factory forwarding to the constructor.
    /// </summary>
    public static EquipLevel DeserializeEquipLevel(SimpleJSON.JSONNode _buf)
    {
        return new EquipLevel(_buf);
    }

    /// <summary>
    /// 装备位置类型
    /// </summary>
    public readonly int Type;
    /// <summary>
    /// 装备等级
    /// </summary>
    public readonly int Level;
    /// <summary>
    /// 升级消耗
    /// </summary>
    public readonly System.Collections.Generic.List<TypeItemValue> UpgradeCost;
    /// <summary>
    /// 基础属性型条目生成公式 = 条目表值 * (灌注者等级 × 100 + 装备等级 × 5 + 品阶加成 × 10)/ 100
    /// </summary>
    public readonly System.Collections.Generic.List<ItemValue> GrowAttribute;
   
    public const int __ID__ = 970308948;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Resolves every UpgradeCost entry before any GrowAttribute entry.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        foreach(var _e in UpgradeCost) { _e?.ResolveRef(tables); }
        foreach(var _e in GrowAttribute) { _e?.ResolveRef(tables); }
    }

    public override string ToString()
    {
        return "{ "
        + "type:" + Type + ","
        + "level:" + Level + ","
        + "upgradeCost:" + Luban.StringUtil.CollectionToString(UpgradeCost) + ","
        + "growAttribute:" + Luban.StringUtil.CollectionToString(GrowAttribute) + ","
        + "}";
    }
}

}
namespace cfg
{


/// <summary>
/// 装备失败转化配置
/// </summary>
public sealed class EquipRefine :  Luban.BeanBase 
{
    /// <summary>
    /// Parses a two-field row: an id and a single cost object. The cost must be a JSON object and
    /// becomes one TypeItemValue, not a list.
    /// </summary>
    public EquipRefine(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["id"].IsNumber) throw new Luban.SerializationException(); Id = (int)_buf["id"];
        { if(!_buf["cost"].IsObject) { throw new Luban.SerializationException(); }  Cost = TypeItemValue.DeserializeTypeItemValue(_buf["cost"]); }
    }

    public static EquipRefine DeserializeEquipRefine(SimpleJSON.JSONNode _buf)
    {
        return new EquipRefine(_buf);
    }

    /// <summary>
    /// Row id read from the "id" key.
    /// </summary>
    public readonly int Id;
    /// <summary>
    /// 消耗
    /// </summary>
    public readonly TypeItemValue Cost;
   
    public const int __ID__ = 186108573;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Cost is a single bean, so one null-conditional call covers the whole row.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        Cost?.ResolveRef(tables);
    }

    /// <summary>
    /// Cost is appended through its own ToString. If it were null, the concatenation would leave
    /// "cost:," with nothing between.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "cost:" + Cost + ","
        + "}";
    }
}

}
