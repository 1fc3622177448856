/*
 * Drives a laser tower. Its own state machine adds laser attack and laser cooldown states, and
 * ExecAttack enters the laser attack state. Laser duration, extra damage and slow rate combine
 * equipment entries from six slots, tech features for TOWER5 and skill values from SkillDic. Extra
 * damage is also pushed into the base damage handling: through AddDamageFactor for equipment and
 * tech, and through _damageIncreaseSkill for skills. GetDuration and GetSlowRate are the public
 * sums, and GetFeatureList reports all three in integer units.
 */
using System.Collections.Generic;
using GameScripts.DataModel;
using GameScripts.Enum;
using GameScripts.GameActor;
using GameScripts.GameAgent.TowerFsm;
using UniFramework.Machine;
using UnityEngine;

namespace GameScripts.GameAgent
{
    public class Tower5Agent : TowerAgent
    {
        // 基础属性
        private float _baseDuration = 3f;

        // 装备属性
        private float _equipExtraDuration;
        /// <summary>
        /// Extra damage fraction from equipment. It is kept for reporting, and the same amount is
        /// also passed to AddDamageFactor.
        /// </summary>
        private float _equipExtraDamage;

        // 天赋属性
        private float _techExtraDuration;
        private float _techExtraDamage;
        private float _techSlowRate;
        
        // 技能附灵
        private float _skillExtraDuration;
        private float _skillExtraDamage;
        private float _skillSlowRate;

        public Tower5Agent(string towerGuid) : base(towerGuid)
        {
        }

        /// <summary>
        /// Registers the laser attack and laser cooldown nodes alongside idle, build and destroy.
        /// ExecAttack relies on FsmTowerLaserAttack being among them.
        /// </summary>
        protected override void InitStateMachine()
        {
            _stateMachine = new StateMachine(this);
            _stateMachine.AddNode<FsmTowerLaserAttack>();
            _stateMachine.AddNode<FsmTowerIdle>();
            _stateMachine.AddNode<FsmTowerBuild>();
            _stateMachine.AddNode<FsmTowerDestroy>();
            _stateMachine.AddNode<FsmTowerLaserCoolDown>();
        }
        
        public override void ExecAttack()
        {
            _stateMachine.ChangeState<FsmTowerLaserAttack>();
        }
        
        /// <summary>
        /// Computes the fire point once, 0.4 above the tower, treating Vector3.zero as not yet set.
        /// The cached value is reused afterwards even if Position changes.
        /// </summary>
        public override Vector3 GetFirePosition()
        {
            if (_firePosition == Vector3.zero)
            {
                _firePosition = Position + new Vector3(0, 0.4f, 0);
            }

            return _firePosition;
        }

        /// <summary>
        /// Zeroes both equipment sums before the six-slot scan so repeated calls do not stack.
        /// </summary>
        protected override void ResetEquipInfo()
        {
            base.ResetEquipInfo();
            _equipExtraDuration = 0f;
            _equipExtraDamage = 0f;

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
                    if (!GameFunc.EquipFunc.GetEntryIsValid(data.Id, i))
                        continue;
                    var entryInfo = GameBase.Locator.ConfigManager.GetEquipEntry(valueData.EntryId);
                    if (entryInfo.Type == (int)EQUIP_ENTRY_TYPE.LaserDuration)
                    {
                        // Duration entries add their raw value, not divided by 10000, so a value
                        // of 2 lengthens the laser by 2.
                        _equipExtraDuration += valueData.UsedParams[0];
                    }
                    else if (entryInfo.Type == (int)EQUIP_ENTRY_TYPE.ExtraDamage5)
                    {
                        // Each damage entry is recorded for reporting and also applied through
                        // AddDamageFactor; a value of 2000 adds 0.2 to both.
                        _equipExtraDamage += valueData.UsedParams[0] / 10000f;
                        AddDamageFactor(valueData.UsedParams[0] / 10000f);
                    }
                }
            }
        }

        protected override void ResetExtraInfo()
        {
            base.ResetExtraInfo();
            
            if (SkillDic.ContainsKey((int)Tower_5_Feature.LaserDuration))
            {
                _skillExtraDuration = SkillDic[(int)Tower_5_Feature.LaserDuration];
            }

            if (SkillDic.ContainsKey((int)Tower_5_Feature.ExtraDamage))
            {
                // The skill bonus replaces any earlier value and is assigned to
                // _damageIncreaseSkill rather than passed to AddDamageFactor.
                _skillExtraDamage =SkillDic[(int)Tower_5_Feature.ExtraDamage] / 10000f;
                _damageIncreaseSkill = _skillExtraDamage;
            }

            if (SkillDic.ContainsKey((int)Tower_5_Feature.SlowRate))
            {
                _skillSlowRate = SkillDic[(int)Tower_5_Feature.SlowRate] / 10000f;
            }
        }

        protected override void ResetTechInfo()
        {
            base.ResetTechInfo();
            var techAttrs = GameFunc.TowerFunc.GetTowerTechFeature(TOWER_TYPE.TOWER5);
            if (techAttrs.ContainsKey((int)Tower_5_Feature.LaserDuration))
            {
                _techExtraDuration = techAttrs[(int)Tower_5_Feature.LaserDuration];
            }
            if (techAttrs.ContainsKey((int)Tower_5_Feature.ExtraDamage))
            {
                _techExtraDamage = techAttrs[(int)Tower_5_Feature.ExtraDamage] / 10000f;
                // Tech damage goes through AddDamageFactor, like equipment damage, as well as
                // being kept for reporting.
                AddDamageFactor(_techExtraDamage);
            }
            if (techAttrs.ContainsKey((int)Tower_5_Feature.SlowRate))
            {
                _techSlowRate = techAttrs[(int)Tower_5_Feature.SlowRate] / 10000f;
            }
        }

        public override List<(int, int)> GetFeatureList()
        {
            var list = new List<(int, int)>();
            // Duration is reported unscaled and floored, so 5.1 shows as 5. The two fractional
            // stats are multiplied by 10000 before flooring.
            list.Add(((int)Tower_5_Feature.LaserDuration, Mathf.FloorToInt(GetDuration())));
            list.Add(((int)Tower_5_Feature.ExtraDamage, Mathf.FloorToInt(GetExtraDamage() * 10000f)));
            list.Add(((int)Tower_5_Feature.SlowRate, Mathf.FloorToInt(GetSlowRate() * 10000f)));
            return list;
        }
        
        private float GetExtraDamage()
        {
            return _techExtraDamage + _skillExtraDamage + _equipExtraDamage;
        }
        
        private float GetExtraDuration()
        {
            return _techExtraDuration + _skillExtraDuration + _equipExtraDuration;
        }
        
        /// <summary>
        /// Base 3, plus all extra duration, plus 0.1. With 2 extra, the laser lasts 3 + 2 + 0.1 =
        /// 5.1.
        /// </summary>
        public float GetDuration()
        {
            return _baseDuration + GetExtraDuration() + 0.1f;
        }

        /// <summary>
        /// Only tech and skill contribute here; equipment has no slow entry for this tower.
        /// </summary>
        public float GetSlowRate()
        {
            return _techSlowRate + _skillSlowRate ;
        }
        
        public override void PlayAttackEffect()
        {   
            var effect = new EffectActor("Attack_5_Effect");
            effect.Parent = Actor.Transform;
            effect.Position = new Vector3(0, 0.154f, 0);
        }
        
        public override void PlayAttackSound()
        {
            GameBase.Locator.AudioManager.PlaySound("ta5", 0.1f);
        }
    }
}
