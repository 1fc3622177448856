/*
 * Turns one JSON object into a row holding ints, a list of cost beans and a single nested
 * ItemValue. Each key is type-checked, and a mismatch throws Luban.SerializationException.
 * ResolveRef forwards the linking pass to both nested parts.
 */
namespace cfg
{
public sealed class TowerTech : Luban.BeanBase
{
     public readonly int TowerType;
     public readonly int Id;
     public readonly int Level;
     public readonly int PlayerLevel;
     public readonly System.Collections.Generic.List<TypeItemValue> LevelCost;
     /// <summary>
     /// PreId is stored as a plain int and is not looked up here, so a value matching no row is not
     /// caught while loading.
     /// </summary>
     public readonly int PreId;
     public readonly int TechType;
     public readonly ItemValue TechParams;

    public const int __ID__ = -85716705;

    public TowerTech(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["tower_type"].IsNumber) { throw new Luban.SerializationException(); }  TowerType = (int)_buf["tower_type"];
        if(!_buf["id"].IsNumber) { throw new Luban.SerializationException(); }  Id = (int)_buf["id"];
        if(!_buf["level"].IsNumber) { throw new Luban.SerializationException(); }  Level = (int)_buf["level"];
        if(!_buf["player_level"].IsNumber) { throw new Luban.SerializationException(); }  PlayerLevel = (int)_buf["player_level"];
        { var __json2 = _buf["level_cost"]; if(!__json2.IsArray) { throw new Luban.SerializationException(); } LevelCost = new System.Collections.Generic.List<TypeItemValue>(__json2.Count); foreach(SimpleJSON.JSONNode __e in __json2.Children) { TypeItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = TypeItemValue.DeserializeTypeItemValue(__e);  LevelCost.Add(__v); }   }
        if(!_buf["pre_id"].IsNumber) { throw new Luban.SerializationException(); }  PreId = (int)_buf["pre_id"];
        if(!_buf["tech_type"].IsNumber) { throw new Luban.SerializationException(); }  TechType = (int)_buf["tech_type"];
        // TechParams is one object rather than an array. A JSON array or number at "tech_params"
        // fails IsObject and throws.
        if(!_buf["tech_params"].IsObject) { throw new Luban.SerializationException(); }  TechParams = ItemValue.DeserializeItemValue(_buf["tech_params"]);
    }

    public static TowerTech DeserializeTowerTech(SimpleJSON.JSONNode _buf)
    {
        return new cfg.TowerTech(_buf);
    }

    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Visits the LevelCost elements first, then TechParams. The null-conditional calls skip a null
    /// element or a null TechParams rather than throwing.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
        foreach (var _e in LevelCost) { _e?.ResolveRef(tables); }
        TechParams?.ResolveRef(tables);
    }

    /// <summary>
    /// TechParams is joined by string concatenation, so a null value prints as nothing between
    /// "techParams:" and the comma.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "towerType:" + TowerType + ","
        + "id:" + Id + ","
        + "level:" + Level + ","
        + "playerLevel:" + PlayerLevel + ","
        + "levelCost:" + Luban.StringUtil.CollectionToString(LevelCost) + ","
        + "preId:" + PreId + ","
        + "techType:" + TechType + ","
        + "techParams:" + TechParams + ","
        + "}";
    }
}
}
