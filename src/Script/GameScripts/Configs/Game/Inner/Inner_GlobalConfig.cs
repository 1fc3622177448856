/*
 * Set of game-wide numbers read from one JSON object: seven int settings and DefaultItemList, an
 * array of TypeItemValue objects. Every key must be present with the right JSON type, or a
 * SerializationException is thrown. Reading goes in declaration order, so fields before a bad one
 * are parsed in vain. ResolveRef only reaches the default item list.
 */
namespace cfg
{
public sealed class GlobalConfig : Luban.BeanBase
{
     public readonly int MaxEnergy;
     public readonly int EnergyRecoveryTime;
     public readonly int DiamondPurchaseEnergy;
     public readonly int DiamondPurchaseEnergyCount;
     public readonly int DiamondPurchaseEnergyCost;
     public readonly System.Collections.Generic.List<TypeItemValue> DefaultItemList;
     public readonly int CoreHp;
     public readonly int EndlessCount;

    public const int __ID__ = -958250779;

    /// <summary>
    /// Keys here are PascalCase, the same as the field names, unlike the snake_case keys of the
    /// other rows. SimpleJSON lookups are case-sensitive, so a key spelled maxEnergy counts as
    /// missing and throws.
    /// </summary>
    public GlobalConfig(SimpleJSON.JSONNode _buf) 
    {
        // The int cast drops any fraction, e.g. 2.9 becomes 2.
        if(!_buf["MaxEnergy"].IsNumber) { throw new Luban.SerializationException(); }  MaxEnergy = (int)_buf["MaxEnergy"];
        if(!_buf["EnergyRecoveryTime"].IsNumber) { throw new Luban.SerializationException(); }  EnergyRecoveryTime = (int)_buf["EnergyRecoveryTime"];
        if(!_buf["DiamondPurchaseEnergy"].IsNumber) { throw new Luban.SerializationException(); }  DiamondPurchaseEnergy = (int)_buf["DiamondPurchaseEnergy"];
        if(!_buf["DiamondPurchaseEnergyCount"].IsNumber) { throw new Luban.SerializationException(); }  DiamondPurchaseEnergyCount = (int)_buf["DiamondPurchaseEnergyCount"];
        if(!_buf["DiamondPurchaseEnergyCost"].IsNumber) { throw new Luban.SerializationException(); }  DiamondPurchaseEnergyCost = (int)_buf["DiamondPurchaseEnergyCost"];
        { var __json5 = _buf["DefaultItemList"]; if(!__json5.IsArray) { throw new Luban.SerializationException(); } DefaultItemList = new System.Collections.Generic.List<TypeItemValue>(__json5.Count); foreach(SimpleJSON.JSONNode __e in __json5.Children) { TypeItemValue __v;  if(!__e.IsObject) { throw new Luban.SerializationException(); }  __v = TypeItemValue.DeserializeTypeItemValue(__e);  DefaultItemList.Add(__v); }   }
        // CoreHp and EndlessCount are read after DefaultItemList, so a bad item list throws before
        // they are looked at.
        if(!_buf["CoreHp"].IsNumber) { throw new Luban.SerializationException(); }  CoreHp = (int)_buf["CoreHp"];
        if(!_buf["EndlessCount"].IsNumber) { throw new Luban.SerializationException(); }  EndlessCount = (int)_buf["EndlessCount"];
    }

    public static GlobalConfig DeserializeGlobalConfig(SimpleJSON.JSONNode _buf)
    {
        return new cfg.GlobalConfig(_buf);
    }

    public override int GetTypeId() => __ID__;

    public  void ResolveRef(Tables tables)
    {
        foreach (var _e in DefaultItemList) { _e?.ResolveRef(tables); }
    }

    /// <summary>
    /// Unlike most rows, the printed keys match the JSON keys, e.g. {
    /// MaxEnergy:100,EnergyRecoveryTime:300,...,EndlessCount:5,}.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "MaxEnergy:" + MaxEnergy + ","
        + "EnergyRecoveryTime:" + EnergyRecoveryTime + ","
        + "DiamondPurchaseEnergy:" + DiamondPurchaseEnergy + ","
        + "DiamondPurchaseEnergyCount:" + DiamondPurchaseEnergyCount + ","
        + "DiamondPurchaseEnergyCost:" + DiamondPurchaseEnergyCost + ","
        + "DefaultItemList:" + Luban.StringUtil.CollectionToString(DefaultItemList) + ","
        + "CoreHp:" + CoreHp + ","
        + "EndlessCount:" + EndlessCount + ","
        + "}";
    }
}
}
