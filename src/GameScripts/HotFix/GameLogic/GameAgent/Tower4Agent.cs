/*
 * Computes a knockback tower's stats and launches timed blasts toward its current target.
 * Knockback cells, range and release count each combine equipment entries from six slots, tech
 * features for TOWER4 and skill values from SkillDic. Range is stored scaled by 10000, while
 * knockback and release count are plain integers. The Reset methods fill the per-source fields,
 * and the expression-bodied properties sum them on every read for CreateBullet and GetFeatureList.
 */
using System.Collections.Generic;
using GameScripts.DataModel;
using GameScripts.Enum;
using GameScripts.GameActor;
using UnityEngine;

namespace GameScripts.GameAgent
{
    public class Tower4Agent : TowerAgent
    {
        // 基础属性
        private int _defaultKnockBack = 1;
        
        // 击退属性
        private int _equipKnockBack;
        private float _equipRange;
        private int _techKnockBack;
        private float _techRange;
        private int _techReleaseCount;
        
        // 技能附灵
        private int _skillKnockBack;
        private float _skillRange;
        private int _skillReleaseCount;
        
        // 击退几格
        int KnockBackCoefficient => _defaultKnockBack + _skillKnockBack + _techKnockBack + _equipKnockBack;
        /// <summary>
        /// Converts cells to distance. With one extra cell from skill and one from tech, the
        /// coefficient is 1 + 1 + 1 = 3, so KnockBack is three times CodeConfig.KnockBackFactor.
        /// </summary>
        public float KnockBack => CodeConfig.KnockBackFactor * KnockBackCoefficient;
        public float Range => _skillRange + _techRange + _equipRange;

        private int ExtraReleaseCount => _skillReleaseCount + _techReleaseCount;
        /// <summary>
        /// Starts at one blast; only skill and tech add more, and equipment adds none.
        /// </summary>
        public int ReleaseCount => 1 + ExtraReleaseCount;

        public Tower4Agent(string towerGuid) : base(towerGuid)
        {
        }
        
        /// <summary>
        /// Rebuilds the equipment bonuses. Both sums are reset first so repeated calls do not
        /// stack, then slots 1 to 6 are read. Empty slots and items without entries are skipped,
        /// and an item whose slot check fails contributes nothing.
        /// </summary>
        protected override void ResetEquipInfo()
        {
            base.ResetEquipInfo();
            _equipKnockBack = 0;
            _equipRange = 0f;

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
                    if (entryInfo.Type == (int)EQUIP_ENTRY_TYPE.KnockBack)
                    {
                        // Knockback entries add their raw value in cells, unlike range, which is
                        // divided by 10000 below.
                        _equipKnockBack += valueData.UsedParams[0];
                    }
                    else if (entryInfo.Type == (int)EQUIP_ENTRY_TYPE.Range)
                    {
                        _equipRange += valueData.UsedParams[0] / 10000f;
                    }
                }
            }
        }
        
        protected override void ResetExtraInfo()
        {
            base.ResetExtraInfo();

            // Skill values overwrite their fields rather than adding to them. Only range is scaled
            // by 10000.
            if (SkillDic.ContainsKey((int)Tower_4_Feature.KnockBack))
            {
                _skillKnockBack = SkillDic[(int)Tower_4_Feature.KnockBack];
            }

            if (SkillDic.ContainsKey((int)Tower_4_Feature.Range))
            {
                _skillRange = SkillDic[(int)Tower_4_Feature.Range]/10000f;
            }

            if (SkillDic.ContainsKey((int)Tower_4_Feature.ReleaseCount))
            {
                _skillReleaseCount = SkillDic[(int)Tower_4_Feature.ReleaseCount];
            }
        }
        
        protected override void ResetTechInfo()
        {
            base.ResetTechInfo();
            var techAttrs = GameFunc.TowerFunc.GetTowerTechFeature(TOWER_TYPE.TOWER4);
            if (techAttrs.ContainsKey((int)Tower_4_Feature.KnockBack))
            {
                _techKnockBack = techAttrs[(int)Tower_4_Feature.KnockBack];
            }
            if (techAttrs.ContainsKey((int)Tower_4_Feature.Range))
            {
                _techRange = techAttrs[(int)Tower_4_Feature.Range] / 10000f;
            }
            if (techAttrs.ContainsKey((int)Tower_4_Feature.ReleaseCount))
            {
                _techReleaseCount = techAttrs[(int)Tower_4_Feature.ReleaseCount];
            }
        }
        
        /// <summary>
        /// Knockback is reported as the cell coefficient, not the scaled KnockBack distance. A
        /// range of 0.5 is reported as 5000, and release count includes the base blast.
        /// </summary>
        public override List<(int, int)> GetFeatureList()
        {
            var list = new List<(int, int)>();
            list.Add(((int)Tower_4_Feature.KnockBack, KnockBackCoefficient));
            list.Add(((int)Tower_4_Feature.Range, Mathf.FloorToInt(Range * 10000f)));
            list.Add(((int)Tower_4_Feature.ReleaseCount, ReleaseCount));
            return list;
        }

        /// <summary>
        /// Schedules ReleaseCount blasts 0.1 apart, so a count of 3 fires at delays 0, 0.1 and 0.2.
        /// Each lambda reads TargetMonster and Position when its timer fires, so later blasts aim
        /// at whatever the target is at that moment. The origin is raised 0.154 above the tower.
        /// </summary>
        public override void CreateBullet()
        {
            for (int i = 0; i < ReleaseCount; i++)
            {
                GameBase.Locator.TimerManager.CreateOnceTimer(0.1f * i, () =>
                {
                    GameBase.Locator.BattleManager.BattleAgent?.CreateBlast(TowerGuid, Position + new Vector3(0,0.154f,0), TargetMonster.Position);
                });
            }
            // The tower goes idle right after scheduling, without waiting for the delayed blasts.
            _stateMachine.ChangeState<TowerFsm.FsmTowerIdle>();
        }
        
        public override void PlayAttackEffect()
        {   
            var effect = new EffectActor("Attack_4_Effect");
            effect.Parent = Actor.Transform;
            effect.Position = new Vector3(0, 0.154f, 0);
        }
        
        public override void PlayAttackSound()
        {
            GameBase.Locator.AudioManager.PlaySound("ta4", 0.1f);
        }
    }
}
