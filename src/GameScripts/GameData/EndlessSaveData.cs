/*
 * Snapshots an endless-mode run: core health, wave, level, experience and revive state, plus three
 * maps. The maps hold tower layout keyed by tower Guid, current tower health keyed by the same
 * Guid, and how often each equipment entry has appeared. The constructor stores every argument and
 * replaces each null map with an empty one, so code built on it can enumerate them directly.
 * ToString walks only the tower layout map and prints each tower's type, level and plot on
 * separate lines, with a blank line between towers.
 */
using System.Collections.Generic;

namespace GameScripts.GameData
{
    public struct EndlessSaveData
    {
        public int CoreHp;
        public int WaveIndex;
        public int Level;
        public int Exp;
        public int ReviveState;
        public Dictionary<string, TowerSaveData> TowerSaveDataDic; // key 塔的Guid
        public Dictionary<string, int> TowerHpDic; // key 塔的Guid value 当前血量
        public Dictionary<int, int> EntryCountDic; // key EquipEntryId value 出现的次数

        public EndlessSaveData(int coreHp, int waveIndex, int level,int exp,int reviveState,
            Dictionary<string, TowerSaveData> towerSaveDataDic,Dictionary<string, int> towerHpDic, Dictionary<int, int> entryCountDic)
        {
            CoreHp = coreHp;
            WaveIndex = waveIndex;
            Level = level;
            Exp = exp;
            TowerSaveDataDic = towerSaveDataDic;
            EntryCountDic = entryCountDic;
            TowerHpDic = towerHpDic;
            ReviveState = reviveState;

            if (towerSaveDataDic == null)
            {
                TowerSaveDataDic = new Dictionary<string, TowerSaveData>();
            }

            if(entryCountDic == null)
            {
                EntryCountDic = new Dictionary<int, int>();
            }

            if(towerHpDic == null)
            {
                TowerHpDic = new Dictionary<string, int>();
            }
        }

        public override string ToString()
        {
            string str = "";
            foreach(var item in TowerSaveDataDic.Values)
            {
                str += "towerType: " + item.Type + "\n";
                str += "level: " + item.Level + "\n";
                str += "plot: " + item.PlotId + "\n";
                str += "\n";
            }
            return str;
        }
    }
}
