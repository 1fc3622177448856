/*
 * Accumulates the damage each tower deals during a battle, keyed by tower guid, and turns the
 * totals into a text report sorted from highest to lowest. Writes go through DamageStatistics.
 * GetContent reads the same dictionary and resolves each guid to a display name through the battle
 * field's tower agent and the tower config.
 */
using System.Collections.Generic;
using System.Linq;

namespace GameScripts.GameBattle
{
    public class BattleStatistics
    {
        Dictionary<string, int> _towerDamageStatistics; // key : 塔Guid value:伤害
        public Dictionary<string, int> TowerDamageStatistics => _towerDamageStatistics;

        public BattleStatistics()
        {
            _towerDamageStatistics = new Dictionary<string, int>();
        }

        /// <summary>
        /// Keeps a running sum per guid. For example, calls with 30 and then 45 for the same guid
        /// leave 75, while a new guid starts at the value it is first given.
        /// </summary>
        public void DamageStatistics(string towerGuid,int damageValue)
        {
            if (_towerDamageStatistics.ContainsKey(towerGuid))
            {
                _towerDamageStatistics[towerGuid] += damageValue;
            }
            else
            {
                _towerDamageStatistics.Add(towerGuid,damageValue);
            }
        }

        /// <summary>
        /// With no recorded damage this returns an empty string; otherwise every tower gets one
        /// line, and each line ends in a newline.
        /// </summary>
        public string GetContent()
        {
            string msg = "";
            // 按伤害从高到低排序
            var sortedList = _towerDamageStatistics.ToList();
            // The list is a snapshot copy, so sorting it leaves the dictionary's own order
            // unchanged.
            sortedList.Sort((a, b) => b.Value.CompareTo(a.Value)); // 从大到小排序
            foreach(var item in sortedList)
            {
                int towerType = (int)GameBase.Locator.GameManager.BattleField.GetTowerAgent(item.Key).TowerType;
                // The name comes from the level 1 config row of the tower's type, so the report
                // names the tower type and not its current level.
                var data = GameBase.Locator.ConfigManager.GetTower(towerType, 1);
                msg += string.Format("{0} 总伤害: {1}\n", data.Name,item.Value);
            }
            return msg;
        }
    }

}
