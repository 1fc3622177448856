/*
 * A row of the function-open table built from a JSON node: a function ID and the player level
 * needed to open that function.
 */
namespace cfg
{


/// <summary>
/// 功能开启表
/// </summary>
public sealed class FuncOpen :  Luban.BeanBase 
{
    public FuncOpen(SimpleJSON.JSONNode _buf) 
    {
        // Each field is type-checked before its cast. A missing or non-numeric value throws
        // SerializationException, so no partly filled row is made.
        if(!_buf["func_id"].IsNumber) throw new Luban.SerializationException(); FuncId = (int)_buf["func_id"];
        if(!_buf["player_level"].IsNumber) throw new Luban.SerializationException(); PlayerLevel = (int)_buf["player_level"];
    }

    public static FuncOpen DeserializeFuncOpen(SimpleJSON.JSONNode _buf)
    {
        return new FuncOpen(_buf);
    }

    /// <summary>
    /// 功能ID
    /// </summary>
    public readonly int FuncId;
    /// <summary>
    /// 开启需要玩家等级
    /// </summary>
    public readonly int PlayerLevel;
   
    public const int __ID__ = 1444486990;
    /// <summary>
    /// Returns the fixed __ID__ constant that identifies this bean type.
    /// </summary>
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(Tables tables)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "funcId:" + FuncId + ","
        + "playerLevel:" + PlayerLevel + ","
        + "}";
    }
}

}
