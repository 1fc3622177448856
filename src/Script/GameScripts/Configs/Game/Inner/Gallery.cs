/*
 * A row of the gallery table read from JSON. It ties a monster ID to the kill count that unlocks
 * its entry and to the extra damage dealt to that monster once unlocked. The constructor checks
 * all five fields in order, and the first missing or mistyped one throws SerializationException.
 */
namespace cfg
{


/// <summary>
/// 图鉴表
/// </summary>
public sealed class Gallery :  Luban.BeanBase 
{
    public Gallery(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["id"].IsNumber) throw new Luban.SerializationException(); Id = (int)_buf["id"];
        // The name must be a JSON string. A numeric value here fails IsString and throws.
        if(!_buf["name"].IsString) throw new Luban.SerializationException(); Name = (string)_buf["name"];
        if(!_buf["monster_id"].IsNumber) throw new Luban.SerializationException(); MonsterId = (int)_buf["monster_id"];
        if(!_buf["kill_count"].IsNumber) throw new Luban.SerializationException(); KillCount = (int)_buf["kill_count"];
        if(!_buf["extra_damage"].IsNumber) throw new Luban.SerializationException(); ExtraDamage = (int)_buf["extra_damage"];
    }

    public static Gallery DeserializeGallery(SimpleJSON.JSONNode _buf)
    {
        return new Gallery(_buf);
    }

    /// <summary>
    /// 规范ID
    /// </summary>
    public readonly int Id;
    /// <summary>
    /// 名称
    /// </summary>
    public readonly string Name;
    /// <summary>
    /// 怪物ID
    /// </summary>
    public readonly int MonsterId;
    /// <summary>
    /// 解锁需要击杀数量
    /// </summary>
    public readonly int KillCount;
    /// <summary>
    /// 解锁后对该怪物的额外伤害
    /// </summary>
    public readonly int ExtraDamage;
   
    public const int __ID__ = 1468337970;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Does nothing, since this row holds no references to other tables.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
    }

    public override string ToString()
    {
        // Writes each field under its lower-camel key, with a comma after every field including
        // the last, e.g. "{ id:1,name:A,monsterId:2,killCount:10,extraDamage:5,}".
        return "{ "
        + "id:" + Id + ","
        + "name:" + Name + ","
        + "monsterId:" + MonsterId + ","
        + "killCount:" + KillCount + ","
        + "extraDamage:" + ExtraDamage + ","
        + "}";
    }
}

}
