/*
 * Shop entry row read from one JSON object: an id, a single cost item and a single gain item as
 * TypeItemValue objects, a discount_rate list of ItemValue pairs and a refresh_rate number.
 */
namespace cfg
{
public sealed class ShopItem : Luban.BeanBase
{
     public readonly int Id;
     public readonly TypeItemValue CostItem;
     public readonly TypeItemValue GainItem;
     public readonly System.Collections.Generic.List<ItemValue> DiscountRate;
     public readonly int RefreshRate;

    public const int __ID__ = -280968375;

    public ShopItem(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["id"].IsNumber) { throw new Luban.SerializationException(); }  Id = (int)_buf["id"];
        // cost_item and gain_item must each be a JSON object, not an array, and each is parsed by
        // TypeItemValue like one list element.
        if(!_buf["cost_item"].IsObject) { throw new Luban.SerializationException(); }  CostItem = TypeItemValue.DeserializeTypeItemValue(_buf["cost_item"]);
        if(!_buf["gain_item"].IsObject) { throw new Luban.SerializationException(); }  GainItem = TypeItemValue.DeserializeTypeItemValue(_buf["gain_item"]);
        { var __json3 = _buf["discount_rate"]; if(!__json3.IsArray) { throw new Luban.SerializationException(); } DiscountRate = new System.Collections.Generic.List<ItemValue>(__json3.Count); foreach(SimpleJSON.JSONNode __e in __json3.Children) { ItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = ItemValue.DeserializeItemValue(__e);  DiscountRate.Add(__v); }   }
        if(!_buf["refresh_rate"].IsNumber) { throw new Luban.SerializationException(); }  RefreshRate = (int)_buf["refresh_rate"];
    }

    public static ShopItem DeserializeShopItem(SimpleJSON.JSONNode _buf)
    {
        return new cfg.ShopItem(_buf);
    }

    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Resolves cost, then gain, then each discount pair; the ?. skips any null, and ItemValue
    /// resolution does nothing.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        CostItem?.ResolveRef(tables);
        GainItem?.ResolveRef(tables);
        foreach (var _e in DiscountRate) { _e?.ResolveRef(tables); }
    }

    /// <summary>
    /// CostItem and GainItem print through their own ToString and the list through
    /// CollectionToString, e.g. { id:1,costItem:...,gainItem:...,discountRate:...,refreshRate:0,}.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "costItem:" + CostItem + ","
        + "gainItem:" + GainItem + ","
        + "discountRate:" + Luban.StringUtil.CollectionToString(DiscountRate) + ","
        + "refreshRate:" + RefreshRate + ","
        + "}";
    }
}
}
