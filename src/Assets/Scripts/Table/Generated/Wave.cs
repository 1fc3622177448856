/*
 * Builds one read-only wave row from a JSON object, checking each field's JSON type in declaration
 * order and throwing Luban.SerializationException at the first mismatch. Its two lists are filled
 * by passing each element, which must be a JSON object, to the ItemValue and TypeItemValue
 * factories. ResolveRef later walks both lists so their entries can resolve references against the
 * Tables object. Unlike TreasureReward it has no PostInit or PostResolve hooks.
 */
namespace cfg
{
public sealed class Wave : Luban.BeanBase
{
    public Wave(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["stage_id"].IsNumber) { throw new Luban.SerializationException(); }  StageId = (int)_buf["stage_id"];
        if(!_buf["index"].IsNumber) { throw new Luban.SerializationException(); }  Index = (int)_buf["index"];
        // BossId must be a JSON string, so a bare numeric id fails this check; its key is camel
        // case "bossId", while the keys around it are snake case.
        if(!_buf["bossId"].IsString) { throw new Luban.SerializationException(); }  BossId = _buf["bossId"];
        if(!_buf["monster_level"].IsNumber) { throw new Luban.SerializationException(); }  MonsterLevel = (int)_buf["monster_level"];
        { if(!_buf["monster_list"].IsArray) { throw new Luban.SerializationException(); } MonsterList = new System.Collections.Generic.List<cfg.ItemValue>(_buf["monster_list"].Count); foreach(SimpleJSON.JSONNode __e in _buf["monster_list"].Children) { if(!__e.IsObject) { throw new Luban.SerializationException(); } cfg.ItemValue __v;  __v = cfg.ItemValue.DeserializeItemValue(__e);  MonsterList.Add(__v); }   }
        // RefreshTimes and RefreshInterval are copied as plain integers with no unit conversion or
        // range check, so zero or negative values are accepted.
        if(!_buf["refresh_times"].IsNumber) { throw new Luban.SerializationException(); }  RefreshTimes = (int)_buf["refresh_times"];
        if(!_buf["refresh_interval"].IsNumber) { throw new Luban.SerializationException(); }  RefreshInterval = (int)_buf["refresh_interval"];
        { if(!_buf["reward_list"].IsArray) { throw new Luban.SerializationException(); } RewardList = new System.Collections.Generic.List<cfg.TypeItemValue>(_buf["reward_list"].Count); foreach(SimpleJSON.JSONNode __e in _buf["reward_list"].Children) { if(!__e.IsObject) { throw new Luban.SerializationException(); } cfg.TypeItemValue __v;  __v = cfg.TypeItemValue.DeserializeTypeItemValue(__e);  RewardList.Add(__v); }   }
    }

    public static Wave DeserializeWave(SimpleJSON.JSONNode _buf)
    {
        return new cfg.Wave(_buf);
    }

    /// <summary>
    /// 所属关卡ID
    /// </summary>
    public readonly int StageId;
    /// <summary>
    /// Read from "index"; nothing here checks that it is unique within a stage.
    /// </summary>
    public readonly int Index;
    public readonly string BossId;
    public readonly int MonsterLevel;
    /// <summary>
    /// The list capacity is preset to the JSON array length, and an empty array gives an empty list
    /// rather than null.
    /// </summary>
    public readonly System.Collections.Generic.List<cfg.ItemValue> MonsterList;
    public readonly int RefreshTimes;
    public readonly int RefreshInterval;
    public readonly System.Collections.Generic.List<cfg.TypeItemValue> RewardList;
   
    public const int __ID__ = 2688793;
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(Tables tables)
    {
        // Monsters are resolved before rewards; null entries in either list are skipped.
        foreach (var _e in MonsterList) { _e?.ResolveRef(tables); }
        foreach (var _e in RewardList) { _e?.ResolveRef(tables); }
    }

    public override string ToString()
    {
        // Lists are printed through Luban.StringUtil.CollectionToString, and every field, the last
        // included, ends with a comma.
        return "{ "
        + "stageId:" + StageId + ","
        + "index:" + Index + ","
        + "bossId:" + BossId + ","
        + "monsterLevel:" + MonsterLevel + ","
        + "monsterList:" + Luban.StringUtil.CollectionToString(MonsterList) + ","
        + "refreshTimes:" + RefreshTimes + ","
        + "refreshInterval:" + RefreshInterval + ","
        + "rewardList:" + Luban.StringUtil.CollectionToString(RewardList) + ","
        + "}";
    }
}
}
