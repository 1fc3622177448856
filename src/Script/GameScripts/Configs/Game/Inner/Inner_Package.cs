/*
 * Package row: an id, a fixed content list of TypeItemValue and a random content list of
 * TypeItemValueRate, both read from JSON arrays of objects in array order. Both arrays are
 * required; an empty array is accepted and gives an empty list.
 */
namespace cfg
{
public sealed class Package : Luban.BeanBase
{
     public readonly int Id;
     public readonly System.Collections.Generic.List<TypeItemValue> ContentList;
     public readonly System.Collections.Generic.List<TypeItemValueRate> RandomContentList;

    public const int __ID__ = 857590822;

    public Package(SimpleJSON.JSONNode _buf) 
    {
        // id is read first; a bad content_list then throws before random_content_list is looked
        // at.
        if(!_buf["id"].IsNumber) { throw new Luban.SerializationException(); }  Id = (int)_buf["id"];
        { var __json1 = _buf["content_list"]; if(!__json1.IsArray) { throw new Luban.SerializationException(); } ContentList = new System.Collections.Generic.List<TypeItemValue>(__json1.Count); foreach(SimpleJSON.JSONNode __e in __json1.Children) { TypeItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = TypeItemValue.DeserializeTypeItemValue(__e);  ContentList.Add(__v); }   }
        { var __json2 = _buf["random_content_list"]; if(!__json2.IsArray) { throw new Luban.SerializationException(); } RandomContentList = new System.Collections.Generic.List<TypeItemValueRate>(__json2.Count); foreach(SimpleJSON.JSONNode __e in __json2.Children) { TypeItemValueRate __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = TypeItemValueRate.DeserializeTypeItemValueRate(__e);  RandomContentList.Add(__v); }   }
    }

    public static Package DeserializePackage(SimpleJSON.JSONNode _buf)
    {
        return new cfg.Package(_buf);
    }

    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Resolves the fixed contents before the random ones, skipping null entries in each.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        foreach (var _e in ContentList) { _e?.ResolveRef(tables); }
        foreach (var _e in RandomContentList) { _e?.ResolveRef(tables); }
    }

    /// <summary>
    /// Example: { id:1,contentList:...,randomContentList:...,}, each list printed by
    /// Luban.StringUtil.CollectionToString.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "contentList:" + Luban.StringUtil.CollectionToString(ContentList) + ","
        + "randomContentList:" + Luban.StringUtil.CollectionToString(RandomContentList) + ","
        + "}";
    }
}
}
