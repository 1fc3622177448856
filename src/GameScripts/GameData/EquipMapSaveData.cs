/*
 * Stores the link between towers and equipment in both directions: a tower key to an inner
 * int-keyed map of equipment strings, and an equipment string back to a tower key. Null arguments
 * become empty maps.
 */
using System.Collections.Generic;

namespace GameScripts.GameData
{
    public struct EquipMapSaveData
    {
        public Dictionary<int, Dictionary<int, string>> TowerEquipMap;
        public Dictionary<string, int> EquipTowerMap;

        public EquipMapSaveData(Dictionary<int, Dictionary<int, string>> towerEquipMap, Dictionary<string, int> equipTowerMap)
        {
            TowerEquipMap = towerEquipMap ?? new Dictionary<int, Dictionary<int, string>>();
            EquipTowerMap = equipTowerMap ?? new Dictionary<string, int>();
        }
    }

}
