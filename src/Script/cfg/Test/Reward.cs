/*
 * A test config bean holding only an integer id read from JSON. A missing or non-numeric "id"
 * throws SerializationException.
 */
namespace cfg.Test
{
public sealed class Reward : Luban.BeanBase
{
     public readonly int Id;

    public const int __ID__ = -1850459313;

    public Reward(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["id"].IsNumber) { throw new Luban.SerializationException(); }  Id = (int)_buf["id"];
    }

    public static Reward DeserializeReward(SimpleJSON.JSONNode _buf)
    {
        return new cfg.Test.Reward(_buf);
    }

    public override int GetTypeId() => __ID__;

    public  void ResolveRef(Tables tables)
    {
    }

    /// <summary>
    /// Gives e.g. "{ id:7,}", keeping the trailing comma.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "}";
    }
}
}
