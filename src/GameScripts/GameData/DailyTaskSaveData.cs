/*
 * Holds daily task progress as two integer maps: statistic values, and a claim state per task id.
 */
using System.Collections.Generic;

namespace GameScripts.GameData
{
    public struct DailyTaskSaveData
    {
        /// <summary>
        /// key:statisticsId value：值
        /// </summary>
        public Dictionary<int, int> Dic;

        /// <summary>
        /// key:taskId value:是否领取
        /// </summary>
        public Dictionary<int, int> StateDic;

        public DailyTaskSaveData(Dictionary<int, int> dic, Dictionary<int, int> stateDic)
        {
            Dic = dic;
            StateDic = stateDic;

            // The test is on the parameters rather than the fields, so a null argument is replaced
            // with an empty map while a non-null one is kept as given.
            if(dic == null)
            {
                Dic = new Dictionary<int, int>();
            }

            if (stateDic == null)
            {
                StateDic = new Dictionary<int, int>();
            }
        }
    }

}
