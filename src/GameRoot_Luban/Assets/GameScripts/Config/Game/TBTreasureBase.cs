/*
 * Wraps the one TreasureBase row of its JSON array and exposes four of its fields as read-through
 * properties.
 */
using SimpleJSON;
using Luban;

namespace cfg.Game
{
public class TBTreasureBase
{
    private readonly TreasureBase _data;
    public TreasureBase Data => _data;

    public TBTreasureBase(JSONNode _buf)
    {
        // Exactly one element is required, so zero or several rows throw SerializationException.
        if (_buf.Count != 1) throw new SerializationException("table mode=one, but size != 1");
        if(!_buf[0].IsObject) { throw new SerializationException(); }
        _data = TreasureBase.DeserializeTreasureBase(_buf[0]);
    }

    public int PityCount => _data.PityCount;
    public int PityLibraryId => _data.PityLibraryId;
    public TypeItemValue DrawCost => _data.DrawCost;
    public int DayCountLimit => _data.DayCountLimit;
    
    public void ResolveRef(Tables tables)
    {
        _data.ResolveRef(tables);
    }
}
}
