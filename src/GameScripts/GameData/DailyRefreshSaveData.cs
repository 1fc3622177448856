/*
 * Holds one integer value per refresh type, and the constructor swaps a null argument for an empty
 * dictionary so callers can read and write it without checking.
 */
using System.Collections.Generic;

namespace GameScripts.GameData
{
    /// <summary>
    /// 每日刷新数据
    /// </summary>
    public struct DailyRefreshSaveData
    {
        /// <summary>
        /// key:RefreshType value:value
        /// </summary>
        public Dictionary<int, int> Dic;

        /// <summary>
        /// A default(DailyRefreshSaveData) value never runs this constructor, so its Dic stays
        /// null.
        /// </summary>
        public DailyRefreshSaveData(Dictionary<int, int> dic)
        {
            // The caller's dictionary is stored by reference, so every copy of this struct shares
            // one dictionary and an edit through any copy shows in all of them.
            Dic = dic;
            if (dic == null)
            {
                Dic = new Dictionary<int, int>();
            }
        }
    }
}
