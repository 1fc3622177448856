/*
 * Turns one JSON object into a row with an id, name, quality, a list of ItemValue beans and exp.
 * It checks each key's JSON kind and throws Luban.SerializationException on the first mismatch.
 * Only the Attribute list takes part in the ResolveRef pass.
 */
namespace cfg
{
public sealed class TreasureCollection : Luban.BeanBase
{
     public readonly int Id;
     public readonly string Name;
     public readonly int Quality;
     public readonly System.Collections.Generic.List<ItemValue> Attribute;
     public readonly int Exp;

    public const int __ID__ = 689183437;

    public TreasureCollection(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["id"].IsNumber) { throw new Luban.SerializationException(); }  Id = (int)_buf["id"];
        if(!_buf["name"].IsString) { throw new Luban.SerializationException(); }  Name = (string)_buf["name"];
        // Quality is read as an int with no range check. The attribute array read after it must
        // hold only JSON objects, and an empty array gives an empty list.
        if(!_buf["quality"].IsNumber) { throw new Luban.SerializationException(); }  Quality = (int)_buf["quality"];
        { var __json2 = _buf["attribute"]; if(!__json2.IsArray) { throw new Luban.SerializationException(); } Attribute = new System.Collections.Generic.List<ItemValue>(__json2.Count); foreach(SimpleJSON.JSONNode __e in __json2.Children) { ItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = ItemValue.DeserializeItemValue(__e);  Attribute.Add(__v); }   }
        if(!_buf["exp"].IsNumber) { throw new Luban.SerializationException(); }  Exp = (int)_buf["exp"];
    }

    public static TreasureCollection DeserializeTreasureCollection(SimpleJSON.JSONNode _buf)
    {
        return new cfg.TreasureCollection(_buf);
    }

    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Runs after every table exists. Null elements are skipped by the null-conditional call.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        foreach (var _e in Attribute) { _e?.ResolveRef(tables); }
    }

    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "name:" + Name + ","
        + "quality:" + Quality + ","
        + "attribute:" + Luban.StringUtil.CollectionToString(Attribute) + ","
        + "exp:" + Exp + ","
        + "}";
    }
}
}
