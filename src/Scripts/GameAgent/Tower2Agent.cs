/*
 * Adds explosion damage, explosion range and burn damage to the second tower type. All three are
 * kept as fractions of ten-thousandth config values and summed from equipment, skill levels and
 * tech. Explosion damage from each source also raises the tower's general damage, through
 * AddDamageFactor or _damageIncreaseSkill, while range and burn only feed the getters.
 * GetFeatureList reports the sums back in ten-thousandths.
 */
using System.Collections.Generic;
using UnityEngine;
using GameScripts.DataModel;
using GameScripts.Enum;
using GameScripts.GameActor;
using GameScripts.GameFunc;

namespace GameScripts.GameAgent
{
    public class Tower2Agent : TowerAgent
    {
        private const int c_ExplosionRangeAttribute = (int)Tower_2_Feature.ExplosionRange;
        private const int c_ExplosionDamageAttribute = (int)Tower_2_Feature.ExplosionDamage;
        private const int c_BurnDamageAttribute = (int)Tower_2_Feature.BurnDamage;

        private float _equipExplosionDamage;
        private float _equipExplosionRange;

        private float _techExplosionDamage;
        private float _techExplosionRange;
        private float _techBurnDamage;

        private float _skillExplosionDamage;
        private float _skillExplosionRange;
        private float _skillBurnDamage;

        public Tower2Agent(string towerGuid) : base(towerGuid)
        {
        }

        /// <summary>
        /// Zeroes the equipment totals first, then scans slots 1..6 and counts only entries that
        /// GetEntryIsValid accepts for that equipment and slot.
        /// </summary>
        protected override void ResetEquipInfo()
        {
            base.ResetEquipInfo();
            _equipExplosionRange = 0f;
            _equipExplosionDamage = 0f;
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
                                if (equipCfg.Type == (int)EQUIP_ENTRY_TYPE.ExplosionRange)
                                {
                                    // First entry parameter in ten-thousandths: 1500 adds 0.15.
                                    _equipExplosionRange += entry.UsedParams[0] / 10000f;
                                }
                                else if (equipCfg.Type == (int)EQUIP_ENTRY_TYPE.ExplosionDamage)
                                {
                                    _equipExplosionDamage += entry.UsedParams[0] / 10000f;
                                    // Explosion damage is both recorded for reporting and applied
                                    // to the tower's damage factor.
                                    AddDamageFactor(entry.UsedParams[0] / 10000f);
                                }
                            }
                        }
                    }
                }
            }
        }

        protected override void ResetExtraInfo()
        {
            base.ResetExtraInfo();
            if (SkillDic.ContainsKey(c_ExplosionDamageAttribute))
            {
                _skillExplosionDamage = SkillDic[c_ExplosionDamageAttribute] / 10000f;
                // The skill value replaces _damageIncreaseSkill rather than adding to it.
                _damageIncreaseSkill  = _skillExplosionDamage;
            }

            if (SkillDic.ContainsKey(c_ExplosionRangeAttribute))
            {
                _skillExplosionRange = SkillDic[c_ExplosionRangeAttribute] / 10000f;
            }

            if (SkillDic.ContainsKey(c_BurnDamageAttribute))
            {
                _skillBurnDamage = SkillDic[c_BurnDamageAttribute] / 10000f;
            }
        }

        protected override void ResetTechInfo()
        {
            base.ResetTechInfo();
            Dictionary<int, int> features = TowerFunc.GetTowerTechFeature(TOWER_TYPE.TOWER2);
            if (features.ContainsKey(c_ExplosionDamageAttribute))
            {
                _techExplosionDamage = features[c_ExplosionDamageAttribute] / 10000f;
                // Tech explosion damage is stored and also stacked onto the damage factor.
                AddDamageFactor(_techExplosionDamage);
            }

            if (features.ContainsKey(c_ExplosionRangeAttribute))
            {
                _techExplosionRange = features[c_ExplosionRangeAttribute] / 10000f;
            }

            if (features.ContainsKey(c_BurnDamageAttribute))
            {
                _techBurnDamage = features[c_BurnDamageAttribute] / 10000f;
            }
        }

        public override List<(int, int)> GetFeatureList()
        {
            List<(int, int)> list = new List<(int, int)>();
            // Fractions go back to ten-thousandths, floored: 0.15 reports 1500.
            list.Add((c_ExplosionDamageAttribute, Mathf.FloorToInt(GetExplosionDamage() * 10000f)));
            list.Add((c_ExplosionRangeAttribute, Mathf.FloorToInt(GetExplosionRange() * 10000f)));
            list.Add((c_BurnDamageAttribute, Mathf.FloorToInt(GetBurnDamageRate() * 10000f)));

            return list;
        }

        public float GetExplosionDamage()
        {
            return _techExplosionDamage + _skillExplosionDamage + _equipExplosionDamage;
        }

        public float GetExplosionRange()
        {
            return _techExplosionRange + _skillExplosionRange + _equipExplosionRange;
        }

        /// <summary>
        /// A share of the tower's Damage: 200 at rate 0.3 gives 60.
        /// </summary>
        public float GetBurnDamage()
        {
            return Damage * GetBurnDamageRate();
        }

        /// <summary>
        /// Only tech and skill contribute; equipment has no burn field.
        /// </summary>
        public float GetBurnDamageRate()
        {
            return _techBurnDamage + _skillBurnDamage;
        }
        
        public override void PlayAttackEffect()
        {
            // Spawns the attack effect on the tower, 0.154 units above its origin.
            EffectActor actor = new EffectActor("Attack_2_Effect");
            actor.Parent   = Actor.Transform;
            actor.Position = new Vector3(0,0.154f,0);
        }

        public override void PlayAttackSound()
        {
            GameBase.Locator.AudioManager.PlaySound("ta"+2,0.1f);
        }
    }
}
