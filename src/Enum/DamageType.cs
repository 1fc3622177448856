/*
 * Lists the damage kinds as integer values starting at 1, with no member for zero.
 */
using System;

namespace GameScripts.Enum
{
    /// <summary>
    /// 伤害类型，为了方便管理，所以值与配置表的类型保持一致
    /// </summary>
    public enum DAMAGE_TYPE
    {
        Physical=1,
        Fire=2,
        Cold=3,
        Pulse=4,
        Electric=5,
        Thermal=6,
    }

   
    
}
