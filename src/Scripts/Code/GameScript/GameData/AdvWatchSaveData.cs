/*
 * Counts ad views per integer statistics key. A null argument becomes an empty map, so callers can
 * add counts without a null check.
 */
using System.Collections.Generic;

namespace GameScripts.GameData
{
    /// <summary>
    /// 广告观看情况
    /// </summary>
    public struct AdvWatchSaveData
    {
        /// <summary>
        /// key:StatisticsData value:count
        /// </summary>
        public Dictionary<int, int> Dic;

        public AdvWatchSaveData(Dictionary<int, int> dic)
        {
            Dic = dic;
            if (dic == null)
            {
                Dic = new Dictionary<int, int>();
            }
        }
    }
}
