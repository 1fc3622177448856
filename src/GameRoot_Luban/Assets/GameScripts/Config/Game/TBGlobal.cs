/*
 * Wraps a single GlobalConfig row and exposes its fields as properties that read straight through
 * to that row, so TBGlobal.MaxEnergy equals Data.MaxEnergy.
 */
using System.Collections.Generic;
using SimpleJSON;
using Luban;

namespace cfg.Game
{
public class TBGlobal
{
    private readonly GlobalConfig _data;
    public GlobalConfig Data => _data;

    public TBGlobal(JSONNode _buf)
    {
        // The JSON array must hold exactly one element. An empty array or one with two rows throws
        // before any parsing.
        if (_buf.Count != 1) throw new SerializationException("table mode=one, but size != 1");
        if(!_buf[0].IsObject) { throw new SerializationException(); }
        _data = GlobalConfig.DeserializeGlobalConfig(_buf[0]);
    }

    public int MaxEnergy => _data.MaxEnergy;
    public int EnergyRecoveryTime => _data.EnergyRecoveryTime;
    public int DiamondPurchaseEnergy => _data.DiamondPurchaseEnergy;
    public int DiamondPurchaseEnergyCount => _data.DiamondPurchaseEnergyCount;
    public int DiamondPurchaseEnergyCost => _data.DiamondPurchaseEnergyCost;
    public System.Collections.Generic.List<TypeItemValue> DefaultItemList => _data.DefaultItemList;
    public int CoreHp => _data.CoreHp;
    public int EndlessCount => _data.EndlessCount;
    
    /// <summary>
    /// Forwards Tables to the one row, so call it only after construction has finished.
    /// </summary>
    public void ResolveRef(Tables tables)
    {
        _data.ResolveRef(tables);
    }
}
}
