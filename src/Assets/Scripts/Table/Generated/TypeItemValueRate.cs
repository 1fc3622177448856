/*
 * Holds one weighted item entry read from a JSON object as four integers, each of which must be a
 * JSON number or the constructor throws Luban.SerializationException. Unlike TreasureReward it has
 * no list fields and no PostInit or PostResolve hooks, and its ResolveRef does nothing.
 */
namespace cfg
{
public sealed class TypeItemValueRate : Luban.BeanBase
{
    public TypeItemValueRate(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["type"].IsNumber) { throw new Luban.SerializationException(); }  Type = (int)_buf["type"];
        // Key lookups are exact, so the JSON must spell this key "itemId" in camel case.
        if(!_buf["itemId"].IsNumber) { throw new Luban.SerializationException(); }  ItemId = (int)_buf["itemId"];
        if(!_buf["count"].IsNumber) { throw new Luban.SerializationException(); }  Count = (int)_buf["count"];
        if(!_buf["rate"].IsNumber) { throw new Luban.SerializationException(); }  Rate = (int)_buf["rate"];
    }

    public static TypeItemValueRate DeserializeTypeItemValueRate(SimpleJSON.JSONNode _buf)
    {
        return new cfg.TypeItemValueRate(_buf);
    }

    /// <summary>
    /// 道具类型 1-角色, 2-金币
    /// </summary>
    public readonly int Type;
    /// <summary>
    /// 对应类型的道具ID
    /// </summary>
    public readonly int ItemId;
    /// <summary>
    /// 数量
    /// </summary>
    public readonly int Count;
    /// <summary>
    /// 随机权重
    /// </summary>
    public readonly int Rate;
   
    public const int __ID__ = 223775460;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Does nothing because none of the four integer fields holds a nested row that needs
    /// resolving.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
    }

    public override string ToString()
    {
        // Uses the same trailing-comma format as the other rows, for example "{
        // type:1,itemId:1001,count:5,rate:10,}".
        return "{ "
        + "type:" + Type + ","
        + "itemId:" + ItemId + ","
        + "count:" + Count + ","
        + "rate:" + Rate + ","
        + "}";
    }
}
}
