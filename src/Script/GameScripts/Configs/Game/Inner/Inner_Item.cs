/*
 * Item definition row with a type, an id, name, description and icon name, a quality and an
 * item_type, all read from one JSON object. name, desc and icon must be strings and the rest
 * numbers, else a SerializationException is thrown.
 */
namespace cfg
{
public sealed class Item : Luban.BeanBase
{
     public readonly int Type;
     public readonly int Id;
     public readonly string Name;
     public readonly string Desc;
     public readonly string Icon;
     public readonly int Quality;
     public readonly int ItemType;

    public const int __ID__ = 2289459;

    public Item(SimpleJSON.JSONNode _buf) 
    {
        // type and item_type are separate keys and fields, and both are required.
        if(!_buf["type"].IsNumber) { throw new Luban.SerializationException(); }  Type = (int)_buf["type"];
        if(!_buf["id"].IsNumber) { throw new Luban.SerializationException(); }  Id = (int)_buf["id"];
        if(!_buf["name"].IsString) { throw new Luban.SerializationException(); }  Name = (string)_buf["name"];
        if(!_buf["desc"].IsString) { throw new Luban.SerializationException(); }  Desc = (string)_buf["desc"];
        if(!_buf["icon"].IsString) { throw new Luban.SerializationException(); }  Icon = (string)_buf["icon"];
        if(!_buf["quality"].IsNumber) { throw new Luban.SerializationException(); }  Quality = (int)_buf["quality"];
        if(!_buf["item_type"].IsNumber) { throw new Luban.SerializationException(); }  ItemType = (int)_buf["item_type"];
    }

    public static Item DeserializeItem(SimpleJSON.JSONNode _buf)
    {
        return new cfg.Item(_buf);
    }

    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty because an Item holds no nested rows.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
    }

    /// <summary>
    /// Keys print in camelCase, so item_type appears as itemType, e.g. ...,quality:3,itemType:1,}.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "type:" + Type + ","
        + "id:" + Id + ","
        + "name:" + Name + ","
        + "desc:" + Desc + ","
        + "icon:" + Icon + ","
        + "quality:" + Quality + ","
        + "itemType:" + ItemType + ","
        + "}";
    }
}
}
