/*
 * Turns one JSON object into a row holding scalar fields, a list of plain ints and two lists of
 * ItemValue beans. Each key is checked for its JSON kind, and the first mismatch throws
 * Luban.SerializationException. ResolveRef reaches only the two bean lists, because ints hold
 * nothing to resolve.
 */
namespace cfg
{
public sealed class TreasureBond : Luban.BeanBase
{
     public readonly int Id;
     public readonly string Name;
     public readonly int Level;
     public readonly int Exp;
     /// <summary>
     /// Built from the "relationship" array, where every element must be a number. Elements are
     /// converted to int and kept in JSON order, duplicates included. So [2, 5] gives 2 then 5,
     /// while ["2"] throws because a string fails IsNumber.
     /// </summary>
     public readonly System.Collections.Generic.List<int> Relationship;
     public readonly System.Collections.Generic.List<ItemValue> Core;
     public readonly System.Collections.Generic.List<ItemValue> Attribute;

    public const int __ID__ = 44119602;

    public TreasureBond(SimpleJSON.JSONNode _buf) 
    {
        // Id, Level and Exp are independent ints. The constructor does not relate Exp to Level or
        // check either against other rows.
        if(!_buf["id"].IsNumber) { throw new Luban.SerializationException(); }  Id = (int)_buf["id"];
        if(!_buf["name"].IsString) { throw new Luban.SerializationException(); }  Name = (string)_buf["name"];
        if(!_buf["level"].IsNumber) { throw new Luban.SerializationException(); }  Level = (int)_buf["level"];
        if(!_buf["exp"].IsNumber) { throw new Luban.SerializationException(); }  Exp = (int)_buf["exp"];
        { var __json2 = _buf["relationship"]; if(!__json2.IsArray) { throw new Luban.SerializationException(); } Relationship = new System.Collections.Generic.List<int>(__json2.Count); foreach(SimpleJSON.JSONNode __e in __json2.Children) { int __v;   if(!__e.IsNumber) { throw new Luban.SerializationException(); }  __v = (int)__e;  Relationship.Add(__v); }   }
        { var __json2 = _buf["core"]; if(!__json2.IsArray) { throw new Luban.SerializationException(); } Core = new System.Collections.Generic.List<ItemValue>(__json2.Count); foreach(SimpleJSON.JSONNode __e in __json2.Children) { ItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = ItemValue.DeserializeItemValue(__e);  Core.Add(__v); }   }
        { var __json2 = _buf["attribute"]; if(!__json2.IsArray) { throw new Luban.SerializationException(); } Attribute = new System.Collections.Generic.List<ItemValue>(__json2.Count); foreach(SimpleJSON.JSONNode __e in __json2.Children) { ItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = ItemValue.DeserializeItemValue(__e);  Attribute.Add(__v); }   }
    }

    public static TreasureBond DeserializeTreasureBond(SimpleJSON.JSONNode _buf)
    {
        return new cfg.TreasureBond(_buf);
    }

    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Relationship is not visited; only Core and Attribute elements are, and null elements are
    /// skipped.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        foreach (var _e in Core) { _e?.ResolveRef(tables); }
        foreach (var _e in Attribute) { _e?.ResolveRef(tables); }
    }

    /// <summary>
    /// Lists print through CollectionToString, and every field, including the last, is followed by
    /// a comma.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "name:" + Name + ","
        + "level:" + Level + ","
        + "exp:" + Exp + ","
        + "relationship:" + Luban.StringUtil.CollectionToString(Relationship) + ","
        + "core:" + Luban.StringUtil.CollectionToString(Core) + ","
        + "attribute:" + Luban.StringUtil.CollectionToString(Attribute) + ","
        + "}";
    }
}
}
