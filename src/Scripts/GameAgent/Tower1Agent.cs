/*
 * Adds three features to the first tower type: bullet count, attack speed and rebound count. Each
 * is summed from equipment entries, skill levels in SkillDic and tech features, filled by
 * overrides of the base Reset hooks. GetFeatureList reports the totals, and CreateBullet fires one
 * bullet per target up to the bullet count.
 */
using System.Collections.Generic;
using UnityEngine;
using GameScripts.DataModel;
using GameScripts.Enum;
using GameScripts.GameFunc;

namespace GameScripts.GameAgent
{
    public class Tower1Agent : TowerAgent
    {
        /// <summary>
        /// Feature ids used as keys into SkillDic, the tech dictionary and the feature list.
        /// </summary>
        private const int c_TrajectoryAttribute = (int)Tower_1_Feature.Trajectory;
        private const int c_AttackSpeedAttribute = (int)Tower_1_Feature.AttackSpeed;
        private const int c_ReboundAttribute = (int)Tower_1_Feature.Rebound;

        private int _equipReboundTime;
        private int _equipExtraBulletCount;

        private int _techReboundTime;
        private int _techExtraBulletCount;

        private int _skillReboundTime;
        private int _skillExtraBulletCount;

        /// <summary>
        /// Base attack-speed factor plus the skill share set in ResetExtraInfo.
        /// </summary>
        public float AttackSpeedFactor => _attackSpeedFactor + _attackSpeedFactorSkill;

        public Tower1Agent(string towerGuid) : base(towerGuid)
        {
        }

        /// <summary>
        /// Zeroes the equipment totals first so repeated resets don't accumulate. It then scans
        /// slots 1..6 and counts only entries that GetEntryIsValid accepts for that equipment and
        /// slot, using each entry's first parameter.
        /// </summary>
        protected override void ResetEquipInfo()
        {
            base.ResetEquipInfo();
            _equipExtraBulletCount = 0;
            _equipReboundTime = 0;
            for (int i = 1; i <= 6; i++)
            {
                string equipGuid = GameBase.Locator.DataManager.GetTowerEquipGuid((int)_towerType, i);
                if (string.IsNullOrEmpty(equipGuid) == false)
                {
                    EquipData equipData = GameBase.Locator.DataManager.GetEquipData(equipGuid);
                    if (equipData.DicEquipEntry != null)
                    {
                        foreach (var kv in equipData.DicEquipEntry)
                        {
                            if (EquipFunc.GetEntryIsValid(equipData.Id, i))
                            {
                                var           entry    = kv.Value;
                                cfg.EquipEntry equipCfg = GameBase.Locator.ConfigManager.GetEquipEntry(entry.EntryId);
                                if (equipCfg.Type == (int)EQUIP_ENTRY_TYPE.Trajectory)
                                {
                                    _equipExtraBulletCount += entry.UsedParams[0];
                                }
                                else if (equipCfg.Type == (int)EQUIP_ENTRY_TYPE.Rebound)
                                {
                                    _equipReboundTime += entry.UsedParams[0];
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The skill bullet and rebound counts are raw numbers; attack speed is ten-thousandths, so
        /// 2500 becomes 0.25. A missing key leaves the earlier value.
        /// </summary>
        protected override void ResetExtraInfo()
        {
            base.ResetExtraInfo();
            if (SkillDic.ContainsKey(c_TrajectoryAttribute))
            {
                _skillExtraBulletCount = SkillDic[c_TrajectoryAttribute];
            }

            if (SkillDic.ContainsKey(c_AttackSpeedAttribute))
            {
                _attackSpeedFactorSkill = SkillDic[c_AttackSpeedAttribute] / 10000f;
            }

            if (SkillDic.ContainsKey(c_ReboundAttribute))
            {
                _skillReboundTime = SkillDic[c_ReboundAttribute];
            }
        }

        protected override void ResetTechInfo()
        {
            base.ResetTechInfo();
            Dictionary<int, int> features = TowerFunc.GetTowerTechFeature(TOWER_TYPE.TOWER1);
            if (features.ContainsKey(c_TrajectoryAttribute))
            {
                _techExtraBulletCount = features[c_TrajectoryAttribute];
            }

            if (features.ContainsKey(c_AttackSpeedAttribute))
            {
                // Tech attack speed goes into the shared factor through AddAttackSpeedFactor
                // instead of a field of its own.
                AddAttackSpeedFactor(features[c_AttackSpeedAttribute] / 10000f);
            }

            if (features.ContainsKey(c_ReboundAttribute))
            {
                _techReboundTime = features[c_ReboundAttribute];
            }
        }

        public override List<(int, int)> GetFeatureList()
        {
            List<(int, int)> list = new List<(int, int)>();
            list.Add((c_TrajectoryAttribute, GetBulletCount()));
            // Converts back to ten-thousandths, floored: 0.25 reports 2500.
            list.Add((c_AttackSpeedAttribute, Mathf.FloorToInt(AttackSpeedFactor * 10000f)));
            list.Add((c_ReboundAttribute, GetReboundTime()));

            return list;
        }

        public int GetReboundTime()
        {
            return _skillReboundTime + _techReboundTime + _equipReboundTime;
        }

        /// <summary>
        /// One bullet plus all extras: 1 skill, 1 tech and 2 equipment give 5.
        /// </summary>
        public int GetBulletCount()
        {
            return 1 + _skillExtraBulletCount + _techExtraBulletCount + _equipExtraBulletCount;
        }
        
        /// <summary>
        /// Bounded by both the target list and the bullet count: 3 targets with 5 bullets fire 3.
        /// </summary>
        public override void CreateBullet()
        {
            int bulletCount = GetBulletCount();
            for (int i = 0; i < TargetMonsterList.Count; i++)
            {
                if (i >= bulletCount) break;
                GameBase.Locator.BattleManager.BattleAgent?.CreateBullet(TowerGuid, TargetMonsterList[i]);
            }
        }
        
        /// <summary>
        /// Asks for new targets as soon as any current target has died.
        /// </summary>
        public override bool GetIsChangeTarget()
        {
            foreach (var monster in TargetMonsterList)
            {
                if (monster.IsDead)
                {
                    return true;
                }
            }

            return false;
        }

        public override void PlayAttackSound()
        {
            GameBase.Locator.AudioManager.PlaySound("ta"+1,0.1f);
        }
    }
}
