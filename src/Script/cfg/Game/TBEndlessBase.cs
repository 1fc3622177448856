/*
 * Wraps a table that holds a single row. The JSON array must contain exactly one object, which
 * becomes Data, and the five properties read straight through to it.
 */
namespace cfg.Game
{
public partial class TBEndlessBase
{
    private readonly cfg.EndlessBase _data;

    public cfg.EndlessBase Data => _data;    

    public TBEndlessBase(SimpleJSON.JSONNode _buf)
    {
        // Zero rows and two or more rows both throw, with a message naming the size check.
        if (_buf.Count != 1) { throw new Luban.SerializationException("table mode=one, but size != 1"); }
        if(!_buf[0].IsObject) { throw new Luban.SerializationException(); }
        _data = cfg.EndlessBase.DeserializeEndlessBase(_buf[0]);
        PostInit();
    }

    /// <summary>
    /// Each of these properties reads the field of the single row, so they need a successful
    /// construction.
    /// </summary>
    public int InitLevel => _data.InitLevel;
    public int AttributeRate => _data.AttributeRate;
    public int BossWaveInterval => _data.BossWaveInterval;
    public int BossWaveIntervalExtra => _data.BossWaveIntervalExtra;
    public int BossDamageRate => _data.BossDamageRate;

    public void ResolveRef(Tables tables)
    {
        // Resolves the single row before PostResolve.
        _data.ResolveRef(tables);
        PostResolve();
    }

    partial void PostInit();
    partial void PostResolve();
}
}
