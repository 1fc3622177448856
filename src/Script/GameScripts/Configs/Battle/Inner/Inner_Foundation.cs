/*
 * Config row with an id and a cost list of TypeItemValue entries, read from a JSON object: id must
 * be a number and cost an array of objects, else a SerializationException is thrown. Each cost
 * object is parsed by TypeItemValue, in array order.
 */
namespace cfg
{
public sealed class Foundation : Luban.BeanBase
{
     public readonly int Id;
     public readonly System.Collections.Generic.List<TypeItemValue> Cost;

    public const int __ID__ = -87433005;

    public Foundation(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["id"].IsNumber) { throw new Luban.SerializationException(); }  Id = (int)_buf["id"];
        { var __json1 = _buf["cost"]; if(!__json1.IsArray) { throw new Luban.SerializationException(); } Cost = new System.Collections.Generic.List<TypeItemValue>(__json1.Count); foreach(SimpleJSON.JSONNode __e in __json1.Children) { TypeItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = TypeItemValue.DeserializeTypeItemValue(__e);  Cost.Add(__v); }   }
    }

    public static Foundation DeserializeFoundation(SimpleJSON.JSONNode _buf)
    {
        return new cfg.Foundation(_buf);
    }

    public override int GetTypeId() => __ID__;

    public  void ResolveRef(Tables tables)
    {
        // Null entries are skipped; each other cost entry resolves its own references against the
        // loaded tables.
        foreach (var _e in Cost) { _e?.ResolveRef(tables); }
    }

    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "cost:" + Luban.StringUtil.CollectionToString(Cost) + ","
        + "}";
    }
}
}
