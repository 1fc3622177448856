/*
 * Gift config row: a string key, a reward list of TypeItemValue objects and valid_time, kept as a
 * raw string and not parsed into a time here. key and valid_time must be strings and reward_list
 * an array of objects, else a SerializationException is thrown.
 */
namespace cfg
{
public sealed class GiftEntry : Luban.BeanBase
{
     public readonly string Key;
     public readonly System.Collections.Generic.List<TypeItemValue> RewardList;
     public readonly string ValidTime;

    public const int __ID__ = -1744564990;

    public GiftEntry(SimpleJSON.JSONNode _buf) 
    {
        // Reading stops at the first bad key, so a bad valid_time still throws after key and
        // rewards were parsed.
        if(!_buf["key"].IsString) { throw new Luban.SerializationException(); }  Key = (string)_buf["key"];
        { var __json1 = _buf["reward_list"]; if(!__json1.IsArray) { throw new Luban.SerializationException(); } RewardList = new System.Collections.Generic.List<TypeItemValue>(__json1.Count); foreach(SimpleJSON.JSONNode __e in __json1.Children) { TypeItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = TypeItemValue.DeserializeTypeItemValue(__e);  RewardList.Add(__v); }   }
        if(!_buf["valid_time"].IsString) { throw new Luban.SerializationException(); }  ValidTime = (string)_buf["valid_time"];
    }

    public static GiftEntry DeserializeGiftEntry(SimpleJSON.JSONNode _buf)
    {
        return new cfg.GiftEntry(_buf);
    }

    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Resolves each non-null reward in list order; Key and ValidTime have nothing to resolve.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        foreach (var _e in RewardList) { _e?.ResolveRef(tables); }
    }

    public override string ToString()
    {
        return "{ "
        + "key:" + Key + ","
        + "rewardList:" + Luban.StringUtil.CollectionToString(RewardList) + ","
        + "validTime:" + ValidTime + ","
        + "}";
    }
}
}
