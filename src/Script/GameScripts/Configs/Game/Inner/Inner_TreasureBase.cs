/*
 * Turns one JSON object into four readonly fields, one of them a nested TypeItemValue. Its keys
 * are PascalCase, and SimpleJSON key lookup is case-sensitive, so the JSON must use exactly
 * "PityCount", "PityLibraryId", "DrawCost" and "DayCountLimit".
 */
namespace cfg
{
public sealed class TreasureBase : Luban.BeanBase
{
     public readonly int PityCount;
     public readonly int PityLibraryId;
     public readonly TypeItemValue DrawCost;
     public readonly int DayCountLimit;

    public const int __ID__ = 44106304;

    public TreasureBase(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["PityCount"].IsNumber) { throw new Luban.SerializationException(); }  PityCount = (int)_buf["PityCount"];
        if(!_buf["PityLibraryId"].IsNumber) { throw new Luban.SerializationException(); }  PityLibraryId = (int)_buf["PityLibraryId"];
        // DrawCost must be a JSON object, or the row throws. ResolveRef later forwards to it only
        // if it is not null.
        if(!_buf["DrawCost"].IsObject) { throw new Luban.SerializationException(); }  DrawCost = TypeItemValue.DeserializeTypeItemValue(_buf["DrawCost"]);
        if(!_buf["DayCountLimit"].IsNumber) { throw new Luban.SerializationException(); }  DayCountLimit = (int)_buf["DayCountLimit"];
    }

    public static TreasureBase DeserializeTreasureBase(SimpleJSON.JSONNode _buf)
    {
        return new cfg.TreasureBase(_buf);
    }

    public override int GetTypeId() => __ID__;

    public  void ResolveRef(Tables tables)
    {
        DrawCost?.ResolveRef(tables);
    }

    public override string ToString()
    {
        return "{ "
        + "PityCount:" + PityCount + ","
        + "PityLibraryId:" + PityLibraryId + ","
        + "DrawCost:" + DrawCost + ","
        + "DayCountLimit:" + DayCountLimit + ","
        + "}";
    }
}
}
