/*
 * Keeps the weighted list of endless entries that can be drawn and draws three at a time. An entry
 * is eligible when it has not been removed and is either general (TowerType 0) or belongs to an
 * unlocked tower type; its weight is its Rate times the rate of its library. Each change to the
 * removed or unlocked sets rebuilds the whole list from config.
 */
using System.Collections.Generic;

namespace GameScripts.EndlessGameAgent
{
    public class EndlessEntryPool
    {
        /// <summary>
        /// Both dictionaries are used as sets; only the keys matter.
        /// </summary>
        private Dictionary<int, bool> _unlockTowerTypeDic = new Dictionary<int, bool>();
        private Dictionary<int, bool> _removeIdDic = new Dictionary<int, bool>();

        /// <summary>
        /// Pairs of entry id and weight passed to the random draw; for example, Rate 10 in a
        /// library rated 3 gives weight 30.
        /// </summary>
        private List<(int, int)> _weightList = new List<(int, int)>();

        public EndlessEntryPool()
        {
            ResetPool();
        }

        private void ResetPool()
        {
            _weightList = new List<(int, int)>();
            List<cfg.EndlessEntry> allList = GameBase.Locator.ConfigManager.GetAllEndlessEntry();
            foreach (cfg.EndlessEntry entry in allList)
            {
                if (!_removeIdDic.ContainsKey(entry.EntryId))
                {
                    if (entry.TowerType == 0 || _unlockTowerTypeDic.ContainsKey(entry.TowerType))
                    {
                        int weight = GameBase.Locator.ConfigManager.GetEndlessEntryLibRate(entry.LibId);
                        _weightList.Add((entry.EntryId, entry.Rate * weight));
                    }
                }
            }
        }

        public void AddBack(int entryId)
        {
            _removeIdDic.Remove(entryId);
            ResetPool();
        }

        public void Remove(int entryId)
        {
            _removeIdDic.TryAdd(entryId, true);
            ResetPool();
        }

        public void UnlockTowerType(int towerType)
        {
            _unlockTowerTypeDic.TryAdd(towerType, true);
            ResetPool();
        }

        public void LockTowerType(int towerType)
        {
            _unlockTowerTypeDic.Remove(towerType);
            ResetPool();
        }

        public List<int> GetRandomTriple()
        {
            // Picks three entries from the current weighted list through
            // CommonFunc.GetRandomValue.
            return GameScripts.GameFunc.CommonFunc.GetRandomValue(_weightList, 3);
        }
    }
}
