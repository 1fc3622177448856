/*
 * Computes a slowing tower's stats and fires one bullet at each of several targets. Slow range,
 * slow rate and trajectory count each add up three sources: equipment entries read from six slots,
 * tech features for TOWER3, and skill values from SkillDic. Range and rate are stored as integers
 * scaled by 10000. The Reset methods fill the per-source fields, the Get methods sum them, and
 * CreateBullet and GetFeatureList read those sums.
 */
using System.Collections.Generic;
using GameScripts.DataModel;
using GameScripts.Enum;
using GameScripts.GameActor;
using UnityEngine;

namespace GameScripts.GameAgent
{
    public class Tower3Agent : TowerAgent
    {
        // 装备属性
        private float _equipSlowRange;
        private float _equipSlowRate;

        // 天赋属性
        private float _techSlowRange;
        private float _techSlowRate;
        /// <summary>
        /// Extra bullets from tech. This is a plain count, not scaled, and GetBulletCount adds it
        /// to a base of one.
        /// </summary>
        private int _techTrajectory;

        // 技能附灵
        private float _skillSlowRange;
        private float _skillSlowRate;
        private int _skillTrajectory;
        
        public Tower3Agent(string towerGuid) : base(towerGuid)
        {
        }

        /// <summary>
        /// Rebuilds the equipment slow bonuses from scratch. Both sums are zeroed first so repeated
        /// calls do not stack. Slots 1 to 6 are walked, and an empty guid or an item with no entry
        /// dictionary is skipped.
        /// </summary>
        protected override void ResetEquipInfo()
        {
            base.ResetEquipInfo();
            _equipSlowRange = 0f;
            _equipSlowRate = 0f;

            for (int i = 1; i <= 6; i++)
            {
                var equipGuid = GameBase.Locator.DataManager.GetTowerEquipGuid((int)_towerType, i);
                if (string.IsNullOrEmpty(equipGuid))
                    continue;
                var data = GameBase.Locator.DataManager.GetEquipData(equipGuid);
                if (data.DicEquipEntry == null)
                    continue;
                foreach (var (_, valueData) in data.DicEquipEntry)
                {
                    // Validity depends only on the item id and slot, not on the entry, so when it
                    // fails every entry of that item is skipped.
                    if (!GameFunc.EquipFunc.GetEntryIsValid(data.Id, i))
                        continue;
                    var entryInfo = GameBase.Locator.ConfigManager.GetEquipEntry(valueData.EntryId);
                    if (entryInfo.Type == (int)EQUIP_ENTRY_TYPE.SlowRange)
                    {
                        // UsedParams[0] is scaled by 10000, so 1500 adds 0.15; two items with 1500
                        // and 500 give 0.2.
                        _equipSlowRange += valueData.UsedParams[0] / 10000f;
                    }
                    else if (entryInfo.Type == (int)EQUIP_ENTRY_TYPE.SlowRate)
                    {
                        _equipSlowRate += valueData.UsedParams[0] / 10000f;
                    }
                }
            }
        }

        protected override void ResetExtraInfo()
        {
            base.ResetExtraInfo();

            // Skill values replace their fields rather than adding to them. Range and rate are
            // divided by 10000, while trajectory is a plain count.
            if (SkillDic.ContainsKey((int)Tower_3_Feature.SlowRange))
            {
                _skillSlowRange = SkillDic[(int)Tower_3_Feature.SlowRange]/ 10000f;
            }

            if (SkillDic.ContainsKey((int)Tower_3_Feature.SlowRate))
            {
                _skillSlowRate = SkillDic[(int)Tower_3_Feature.SlowRate]/ 10000f;
            }

            if (SkillDic.ContainsKey((int)Tower_3_Feature.Trajectory))
            {
                _skillTrajectory = SkillDic[(int)Tower_3_Feature.Trajectory];
            }
        }

        /// <summary>
        /// Fractions are multiplied back by 10000 and floored, so a slow range of 0.25 is reported
        /// as 2500. The trajectory entry is the full bullet count, including the base bullet.
        /// </summary>
        public override List<(int, int)> GetFeatureList()
        {
            var list = new List<(int, int)>();
            list.Add(((int)Tower_3_Feature.SlowRange, Mathf.FloorToInt(GetSlowRange() * 10000f)));
            list.Add(((int)Tower_3_Feature.SlowRate, Mathf.FloorToInt(GetSlowRate() * 10000f)));
            list.Add(((int)Tower_3_Feature.Trajectory, GetBulletCount()));
            return list;
        }

        protected override void ResetTechInfo()
        {
            base.ResetTechInfo();
            // Tech values come as a dictionary keyed by the same Tower_3_Feature ids as SkillDic,
            // with the same 10000 scaling for range and rate.
            var techAttrs = GameFunc.TowerFunc.GetTowerTechFeature(TOWER_TYPE.TOWER3);
            if (techAttrs.ContainsKey((int)Tower_3_Feature.SlowRange))
            {
                _techSlowRange = techAttrs[(int)Tower_3_Feature.SlowRange] / 10000f;
            }
            if (techAttrs.ContainsKey((int)Tower_3_Feature.SlowRate))
            {
                _techSlowRate = techAttrs[(int)Tower_3_Feature.SlowRate] / 10000f;
            }
            if (techAttrs.ContainsKey((int)Tower_3_Feature.Trajectory))
            {
                _techTrajectory = techAttrs[(int)Tower_3_Feature.Trajectory];
            }
        }

        public float GetSlowRate()
        {
            return _techSlowRate + _skillSlowRate + _equipSlowRate;
        }

        public float GetSlowRange()
        {
            return _techSlowRange + _skillSlowRange + _equipSlowRange;
        }

        /// <summary>
        /// One base bullet plus extra trajectories from tech and skill; equipment adds none. Tech 1
        /// and skill 1 give 3 bullets.
        /// </summary>
        public int GetBulletCount()
        {
            return 1 + _techTrajectory + _skillTrajectory;
        }
        
        /// <summary>
        /// Fires at most one bullet per target, in list order. With 3 bullets and 2 targets only 2
        /// bullets are made, and with no targets none are. Nothing is created while BattleAgent is
        /// null.
        /// </summary>
        public override void CreateBullet()
        {
            var bulletCount = GetBulletCount();
            for (int i = 0; i < TargetMonsterList.Count && i < bulletCount; i++)
            {
                GameBase.Locator.BattleManager.BattleAgent?.CreateBullet(TowerGuid, TargetMonsterList[i]);
            }
        }

        /// <summary>
        /// Asks for a new target set as soon as any listed target is dead, even if others are
        /// alive. An empty list returns false.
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
        
        /// <summary>
        /// The effect is attached to the tower's actor transform and placed 0.154 up, the same
        /// offset the other tower agents use.
        /// </summary>
        public override void PlayAttackEffect()
        {   
            var effect = new EffectActor("Attack_3_Effect");
            effect.Parent = Actor.Transform;
            effect.Position = new Vector3(0, 0.154f, 0);
        }
        
        public override void PlayAttackSound()
        {
            GameBase.Locator.AudioManager.PlaySound("ta3", 0.1f);
        }
    }
}
