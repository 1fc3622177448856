/*
 * Read-only pair of an item id and a count, built either from two ints or from a JSON object whose
 * itemId and count keys must both hold numbers, else a SerializationException is thrown.
 * PlayerLevel and ShopItem parse their ItemValue list entries through DeserializeItemValue.
 */
namespace cfg
{
public sealed class ItemValue : Luban.BeanBase
{
    public ItemValue(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["itemId"].IsNumber) { throw new Luban.SerializationException(); }  ItemId = (int)_buf["itemId"];
        if(!_buf["count"].IsNumber) { throw new Luban.SerializationException(); }  Count = (int)_buf["count"];
    }

    public ItemValue(int itemId, int count)
    {
        ItemId = itemId;
        Count = count;
    }

    public static ItemValue DeserializeItemValue(SimpleJSON.JSONNode _buf)
    {
        return new cfg.ItemValue(_buf);
    }

    /// <summary>
    /// 道具ID
    /// </summary>
    public readonly int ItemId;
    /// <summary>
    /// 数量
    /// </summary>
    public readonly int Count;
   
    public const int __ID__ = -146064898;
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(Tables tables)
    {
    }

    /// <summary>
    /// Prints e.g. { itemId:5,count:3,} with a trailing comma after the last field.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "itemId:" + ItemId + ","
        + "count:" + Count + ","
        + "}";
    }
}
}
