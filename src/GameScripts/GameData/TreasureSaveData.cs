/*
 * Saves treasure progress: a count per treasure id, a state per collection id, and a bond record
 * per bond id. Each bond record holds its id with experience and level, which default to 0 and 1
 * when only the id is given. The save constructor keeps each non-null map and turns a null one
 * into an empty map, so all three can be written to directly.
 */
using System.Collections.Generic;

namespace GameScripts.GameData
{

    public struct TreasureBondSaveData
    {
        public int BondId;
        public int Exp;
        public int Level;

        public TreasureBondSaveData(int bondId,int exp = 0,int level = 1)
        {
            BondId = bondId;
            Exp = exp;
            Level = level;
        }
    }

    public struct TreasureSaveData
    {
        /// <summary>
        /// key:treasureId value:count
        /// </summary>
        public Dictionary<int, int> TreasureCountDic;

        /// <summary>
        /// key:collectionId value:state
        /// </summary>
        public Dictionary<int, int> TreasureCollectionDic;

        public Dictionary<int, TreasureBondSaveData> TreasureBondDic;

        public TreasureSaveData(Dictionary<int, int> dic, Dictionary<int, int> collectionDic, Dictionary<int, TreasureBondSaveData> bondDic)
        {
            TreasureCountDic = dic;
            TreasureCollectionDic = collectionDic;
            TreasureBondDic = bondDic;

            if (dic == null)
            {
                TreasureCountDic = new Dictionary<int, int>();
            }

            if (collectionDic == null)
            {
                TreasureCollectionDic = new Dictionary<int, int>();
            }

            if (bondDic == null)
            {
                TreasureBondDic = new Dictionary<int, TreasureBondSaveData>();
            }
        }
    }

}
