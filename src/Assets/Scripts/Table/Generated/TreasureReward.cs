/*
 * Builds one read-only treasure reward row from a JSON object and throws
 * Luban.SerializationException at the first field whose JSON type is wrong. Construction reads the
 * three integers, then the reward list, then runs the PostInit hook. A later ResolveRef pass takes
 * the Tables object, lets each reward entry resolve its own references, and then runs PostResolve.
 */
namespace cfg
{
public sealed partial class TreasureReward : Luban.BeanBase
{
    public TreasureReward(SimpleJSON.JSONNode _buf) 
    {
        // Only a JSON number passes IsNumber, so a quoted value such as "5" is rejected even
        // though it holds digits.
        if(!_buf["id"].IsNumber) { throw new Luban.SerializationException(); }  Id = (int)_buf["id"];
        if(!_buf["library_id"].IsNumber) { throw new Luban.SerializationException(); }  LibraryId = (int)_buf["library_id"];
        if(!_buf["rate"].IsNumber) { throw new Luban.SerializationException(); }  Rate = (int)_buf["rate"];
        { if(!_buf["reward_list"].IsArray) { throw new Luban.SerializationException(); } RewardList = new System.Collections.Generic.List<cfg.TypeItemValue>(_buf["reward_list"].Count); foreach(SimpleJSON.JSONNode __e in _buf["reward_list"].Children) { if(!__e.IsObject) { throw new Luban.SerializationException(); } cfg.TypeItemValue __v;  __v = cfg.TypeItemValue.DeserializeTypeItemValue(__e);  RewardList.Add(__v); }   }
        // PostInit runs only after RewardList is filled, so any implementation of the hook can
        // read every field.
        PostInit();
    }

    /// <summary>
    /// Static factory that simply calls the constructor, so it validates and throws in the same
    /// way.
    /// </summary>
    public static TreasureReward DeserializeTreasureReward(SimpleJSON.JSONNode _buf)
    {
        return new cfg.TreasureReward(_buf);
    }

    /// <summary>
    /// 编号
    /// </summary>
    public readonly int Id;
    /// <summary>
    /// 宝库ID
    /// </summary>
    public readonly int LibraryId;
    /// <summary>
    /// 奖励随机权重
    /// </summary>
    public readonly int Rate;
    /// <summary>
    /// 奖励列表
    /// </summary>
    public readonly System.Collections.Generic.List<cfg.TypeItemValue> RewardList;
   
    public const int __ID__ = -101635362;
    /// <summary>
    /// Returns the fixed __ID__ constant, which is the same for every instance of this type.
    /// </summary>
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(Tables tables)
    {
        // Entries are resolved in list order, and a null entry is skipped by the ?. operator.
        foreach (var _e in RewardList) { _e?.ResolveRef(tables); }
        PostResolve();
    }

    public override string ToString()
    {
        // Every field is followed by a comma, the last one included, for example "{
        // id:1,libraryId:2,rate:50,rewardList:...,}".
        return "{ "
        + "id:" + Id + ","
        + "libraryId:" + LibraryId + ","
        + "rate:" + Rate + ","
        + "rewardList:" + Luban.StringUtil.CollectionToString(RewardList) + ","
        + "}";
    }
    
    /// <summary>
    /// Partial methods with no body here; if no other part of the class implements them, C# removes
    /// the calls.
    /// </summary>
    partial void PostInit();
    partial void PostResolve();
}
}
