/*
 * Describes one saved piece of equipment: its Guid, id and level, plus a map from entry id to that
 * entry's usage record. Each entry record keeps its id and the list of parameter ids it has
 * already used. Both constructors replace a null collection with an empty one.
 * PrintEquipEntrySaveData writes an entry to the Unity console as separate log lines.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameScripts.GameData
{
    public struct EquipEntrySaveData
    {
        /// <summary>
        /// 词条id
        /// </summary>
        public int EntryId;

        /// <summary>
        /// 当前词条已使用战吼ID
        /// </summary>
        public List<int> UsedParams;

        public EquipEntrySaveData(int entryId, List<int> usedParams)
        {
            EntryId = entryId;
            UsedParams = usedParams ?? new List<int>();
        }

        public void PrintEquipEntrySaveData()
        {
            Debug.Log($"EntryId: {EntryId}");
            Debug.Log("UsedParams: ");
            // Null is still checked here because a default struct value never runs the
            // constructor. An empty list prints None, and ids 3 and 7 print as "3, 7".
            if (UsedParams != null && UsedParams.Count > 0)
            {
                Debug.Log(string.Join(", ", UsedParams));
            }
            else
            {
                Debug.Log("None");
            }
        }
    }

    public struct EquipSaveData
    {
        /// <summary>
        /// 装备唯一标识
        /// </summary>
        public string Guid;

        /// <summary>
        /// 装备Id
        /// </summary>
        public int Id;

        /// <summary>
        /// 装备等级
        /// </summary>
        public int Level;

        /// <summary>
        /// 当前装备所有词条使用情况 key 词条Id
        /// </summary>
        public Dictionary<int, EquipEntrySaveData> DicEquipEntry;

        public EquipSaveData(string guid, int id, int level, Dictionary<int, EquipEntrySaveData> dicEquipEntry)
        {
            Guid = guid;
            Id = id;
            Level = level;
            DicEquipEntry = dicEquipEntry ?? new Dictionary<int, EquipEntrySaveData>(); // 确保字典不为 null
        }
    }
}
