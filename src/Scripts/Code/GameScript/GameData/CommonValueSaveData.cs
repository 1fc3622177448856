/*
 * Holds integer values keyed by a common value type. The constructor keeps the given map or
 * creates an empty one when it is null.
 */
using System.Collections.Generic;

namespace GameScripts.GameData
{
    /// <summary>
    /// 通用存档，不重置
    /// </summary>
    public struct CommonValueSaveData
    {
        /// <summary>
        /// key:CommonValueType value:value
        /// </summary>
        public Dictionary<int, int> Dic;

        public CommonValueSaveData(Dictionary<int, int> dic)
        {
            Dic = dic;
            if (dic == null)
            {
                Dic = new Dictionary<int, int>();
            }
        }
    }
}
