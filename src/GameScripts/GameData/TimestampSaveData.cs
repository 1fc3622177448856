/*
 * Maps integer event keys to timestamp strings, and the constructor puts an empty map in place of
 * null. The strings are stored as given and never parsed.
 */
using System.Collections.Generic;

namespace GameScripts.GameData
{
    public struct TimestampSaveData
    {
        /// <summary>
        /// key:EventTimestamp value:2025/02/14/23:06
        /// </summary>
        public Dictionary<int, string> Dic;

        public TimestampSaveData(Dictionary<int, string> dic)
        {
            Dic = dic;
            if (dic == null)
            {
                Dic = new Dictionary<int, string>();
            }
        }
    }
}
