/*
 * Holds achievement data as two integer maps keyed by achievement id. The constructor checks each
 * argument separately and replaces only a null one with a new empty map.
 */
using System.Collections.Generic;

namespace GameScripts.GameData
{
    public struct AchievementSaveData
    {
        /// <summary>
        /// key:achieveId value:state
        /// </summary>
        public Dictionary<int, int> Dic;
        
        /// <summary>
        /// key:achieveId value:state
        /// </summary>
        public Dictionary<int, int> StateDic;

        public AchievementSaveData(Dictionary<int, int> dic,Dictionary<int, int> stateDic)
        {
            Dic = dic;
            StateDic = stateDic;
            
            if (dic == null)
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
