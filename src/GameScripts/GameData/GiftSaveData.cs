/*
 * Records a true/false state per gift id string, and the constructor turns a null argument into an
 * empty map.
 */
using System.Collections.Generic;

namespace GameScripts.GameData
{
    public struct GiftSaveData
    {
        /// <summary>
        /// key:giftId value:state
        /// </summary>
        public Dictionary<string, bool> Dic;

        public GiftSaveData(Dictionary<string, bool> dic)
        {
            Dic = dic;
            if (dic == null)
            {
                Dic = new Dictionary<string, bool>();
            }
        }
    }

}
