/*
 * One row of monster stats per level: level, hp, attack and attack_speed, each a required JSON
 * number cast to int. A missing or non-number key throws SerializationException before later keys
 * are read.
 */
namespace cfg
{
public sealed class MonsterData : Luban.BeanBase
{
     public readonly int Level;
     public readonly int Hp;
     public readonly int Attack;
     public readonly int AttackSpeed;

    public const int __ID__ = -1086073212;

    public MonsterData(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["level"].IsNumber) { throw new Luban.SerializationException(); }  Level = (int)_buf["level"];
        if(!_buf["hp"].IsNumber) { throw new Luban.SerializationException(); }  Hp = (int)_buf["hp"];
        if(!_buf["attack"].IsNumber) { throw new Luban.SerializationException(); }  Attack = (int)_buf["attack"];
        if(!_buf["attack_speed"].IsNumber) { throw new Luban.SerializationException(); }  AttackSpeed = (int)_buf["attack_speed"];
    }

    public static MonsterData DeserializeMonsterData(SimpleJSON.JSONNode _buf)
    {
        return new cfg.MonsterData(_buf);
    }

    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty because all four fields are plain ints.
    /// </summary>
    public  void ResolveRef(Tables tables)
    {
    }

    /// <summary>
    /// Prints e.g. { level:1,hp:100,attack:10,attackSpeed:5,}, with attack_speed renamed and a
    /// trailing comma.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "level:" + Level + ","
        + "hp:" + Hp + ","
        + "attack:" + Attack + ","
        + "attackSpeed:" + AttackSpeed + ","
        + "}";
    }
}
}
