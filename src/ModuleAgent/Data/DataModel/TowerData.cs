/*
 * Describes a placed tower by guid, type, level and plot, with config and skills looked up from
 * the config manager on construction.
 */
using System;
using System.Collections.Generic;
using cfg;
using GameScripts.Enum;
using GameScripts.GameData;

namespace GameScripts.DataModel
{
    public class TowerData
    {
        private String _guid;
        private int _type;
        private int _level;
        private int _plotId;
        private Tower _config;
        
        Dictionary<int,int> _skillDic = new Dictionary<int, int>();
        
        public TowerData(string guid, int type, int level,int plotId)
        {
            this._guid = guid;
            _type = type;
            this._level = level;
            _plotId = plotId;
            _config = GameBase.Locator.ConfigManager.GetTower(_type, level);
            // Gathers skills from levels 1 to the current level. A later level with the same skill
            // id overwrites the earlier parameter, and levels with a skill of zero or less add
            // nothing.
            for (int i = 1; i <= level; i++)
            {
                Tower tower = GameBase.Locator.ConfigManager.GetTower(_type, i);
                if (tower.Skill>0)
                {
                    _skillDic[tower.Skill] = tower.SkillParam;
                }
            }
         
        }
        
       
        public string Guid => _guid;

        public int Id => _type;

        public int Level => _level;
        
        public int Plot => _plotId;

        public TOWER_TYPE TowerType => (TOWER_TYPE)_config.Type;
        /// <summary>
        /// Config range is in hundredths, so 250 becomes 2.5.
        /// </summary>
        public float AttackRange => _config.AttackRange/100f;

        /// <summary>
        /// 使用技能
        /// </summary>
        public Dictionary<int,int> SkillDic
        {
            get
            {
                // Returns a fresh copy, so callers can edit it without changing the stored skills.
                Dictionary<int, int> skillDic = new Dictionary<int, int>();
                foreach(var kv in _skillDic)
                    skillDic[kv.Key] = kv.Value;
                return skillDic;
            }
        }

        public TowerSaveData GetSaveData()
        {
            // Config and skills are not saved because the constructor derives them from type and
            // level.
            return new TowerSaveData(_guid, _type, _level, _plotId);
        }
    }
}
