/*
 * Drives a chain-lightning tower that strikes its target and then jumps to other monsters. Link
 * count, extra damage and the number of small side bolts combine a base of three links, equipment
 * entries from six slots, tech features for TOWER6 and skill values from SkillDic. Extra damage
 * also feeds the base damage handling: through AddDamageFactor for equipment and tech, and through
 * _damageIncreaseSkill for skills. CreateBullet builds the chain by hopping from monster to
 * monster, fires a bolt along each hop, then fires side bolts out of the first target. All of
 * these steps share one growing list of hit guids that is passed to every search.
 */
using System.Collections.Generic;
using GameScripts.DataModel;
using GameScripts.Enum;
using GameScripts.GameAgent.TowerFsm;
using UniFramework.Machine;
using UnityEngine;

namespace GameScripts.GameAgent
{
    public class Tower6Agent : TowerAgent
    {
        // 基础属性
        private int _defaultLinkCount = 3;

        // 装备属性
        private int _equipLinkCount;
        private float _equipExtraDamage;

        // 天赋属性
        private int _techLinkCount;
        private float _techExtraDamage;
        /// <summary>
        /// Side-bolt count from tech; equipment has no source for side bolts.
        /// </summary>
        private int _techLittleLightning;
        
        // 技能附灵
        private int _skillLinkCount;
        private float _skillExtraDamage;
        private int _skillLittleLightning;
        
        public Tower6Agent(string towerGuid) : base(towerGuid)
        {
        }
        
        /// <summary>
        /// Uses the plain attack state plus idle, build and destroy, with no cooldown node.
        /// </summary>
        protected override void InitStateMachine()
        {
            _stateMachine = new StateMachine(this);
            _stateMachine.AddNode<FsmTowerAttack>();
            _stateMachine.AddNode<FsmTowerIdle>();
            _stateMachine.AddNode<FsmTowerBuild>();
            _stateMachine.AddNode<FsmTowerDestroy>();
        }
        
        public override void ExecAttack()
        {
            _stateMachine.ChangeState<FsmTowerAttack>();
        }
        
        /// <summary>
        /// Caches the fire point 0.4 above the tower on first use, treating Vector3.zero as not yet
        /// set. Later changes to Position are not picked up.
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
        /// Slots with no guid or no entries are skipped.
        /// </summary>
        protected override void ResetEquipInfo()
        {
            base.ResetEquipInfo();
            _equipLinkCount = 0;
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
                    if (entryInfo.Type == (int)EQUIP_ENTRY_TYPE.LinkCount)
                    {
                        // Link entries add raw counts, while damage entries below are divided by
                        // 10000.
                        _equipLinkCount += valueData.UsedParams[0];
                    }
                    else if (entryInfo.Type == (int)EQUIP_ENTRY_TYPE.ExtraDamage6)
                    {
                        // Damage is recorded for reporting and also applied through
                        // AddDamageFactor, so 1000 adds 0.1 to each.
                        _equipExtraDamage += valueData.UsedParams[0] / 10000f;
                        AddDamageFactor(valueData.UsedParams[0] / 10000f);
                    }
                }
            }
        }

        protected override void ResetExtraInfo()
        {
            base.ResetExtraInfo();

            if (SkillDic.ContainsKey((int)Tower_6_Feature.LinkCount))
            {
                _skillLinkCount = SkillDic[(int)Tower_6_Feature.LinkCount];
            }

            if (SkillDic.ContainsKey((int)Tower_6_Feature.ExtraDamage))
            {
                // The skill damage overwrites any earlier value and goes to _damageIncreaseSkill
                // instead of AddDamageFactor.
                _skillExtraDamage = SkillDic[(int)Tower_6_Feature.ExtraDamage] / 10000f;
                _damageIncreaseSkill = _skillExtraDamage;
            }

            if (SkillDic.ContainsKey((int)Tower_6_Feature.LittleLightning))
            {
                _skillLittleLightning = SkillDic[(int)Tower_6_Feature.LittleLightning];
            }
        }

        protected override void ResetTechInfo()
        {
            base.ResetTechInfo();
            var techAttrs = GameFunc.TowerFunc.GetTowerTechFeature(TOWER_TYPE.TOWER6);
            if (techAttrs.ContainsKey((int)Tower_6_Feature.LinkCount))
            {
                _techLinkCount = techAttrs[(int)Tower_6_Feature.LinkCount];
            }
            if (techAttrs.ContainsKey((int)Tower_6_Feature.ExtraDamage))
            {
                _techExtraDamage = techAttrs[(int)Tower_6_Feature.ExtraDamage] / 10000f;
                AddDamageFactor(_techExtraDamage);
            }
            if (techAttrs.ContainsKey((int)Tower_6_Feature.LittleLightning))
            {
                _techLittleLightning = techAttrs[(int)Tower_6_Feature.LittleLightning];
            }
        }

        /// <summary>
        /// Link count is reported as the full total, including the base of 3. Extra damage of 0.25
        /// becomes 2500.
        /// </summary>
        public override List<(int, int)> GetFeatureList()
        {
            var list = new List<(int, int)>();
            list.Add(((int)Tower_6_Feature.LinkCount, LinkCount));
            list.Add(((int)Tower_6_Feature.ExtraDamage, Mathf.FloorToInt(GetExtraDamage() * 10000f)));
            list.Add(((int)Tower_6_Feature.LittleLightning, LittleLightning));
            return list;
        }
        
        public float GetExtraDamage()
        {
            return _techExtraDamage + _skillExtraDamage + _equipExtraDamage;
        }
        
        /// <summary>
        /// Base 3 plus all bonuses. One extra link from tech and one from equipment give up to 5
        /// jumps after the first target.
        /// </summary>
        public int LinkCount => _defaultLinkCount + _techLinkCount + _skillLinkCount + _equipLinkCount;
        
        public int LittleLightning => _techLittleLightning + _skillLittleLightning;

        public override void CreateBullet()
        {
            // TargetMonster must be set. It seeds both lists, so the first target counts as
            // already hit and heads the chain.
            var hitMonsterList = new List<string> {TargetMonster.MonsterGuid};
            var targetMonsterList = new List<MonsterAgent> {TargetMonster};
            var lastPosition = TargetMonster.Position;
            // Hops up to LinkCount times. Each search starts from the last monster found and
            // receives the hit guids and a 4f radius. The chain stops early when nothing is
            // returned, which includes the case where BattleAgent is null.
            for (int i = LinkCount; i > 0; i--)
            {
                var monster = GameBase.Locator.BattleManager.BattleAgent?.FindMonsterByRebound(lastPosition, hitMonsterList, 4f);
                if (monster == null)
                    break;
                targetMonsterList.Add(monster);
                hitMonsterList.Add(monster.MonsterGuid);
                lastPosition = monster.Position;
            }

            // The first bolt starts at the tower's fire point, and each later bolt starts at the
            // previous monster. For a chain [T, A, B], bolts go tower to T, T to A, and A to B.
            for (int i = 0; i < targetMonsterList.Count; i++)
            {
                var firePosition = i == 0 ? GetFirePosition() : targetMonsterList[i-1].Position;
                GameBase.Locator.BattleManager.BattleAgent?.CreateLightning(TowerGuid, firePosition, targetMonsterList[i]);
            }
            
            // Side bolts all start from the first target, not from the chain's end. Each hit guid
            // is appended so later searches receive it, and the loop stops at the first search
            // that returns nothing.
            var littleLightning = LittleLightning;
            for (int i = 0; i < littleLightning; i++)
            {
                var monster = GameBase.Locator.BattleManager.BattleAgent?.FindMonsterByRebound(TargetMonster.Position, hitMonsterList, 4f);
                if (monster == null)
                    break;
                hitMonsterList.Add(monster.MonsterGuid);
                GameBase.Locator.BattleManager.BattleAgent?.CreateLightning(TowerGuid, TargetMonster.Position, monster);
            }
        }
        
        public override void PlayAttackEffect()
        {   
            var effect = new GameActor.EffectActor("Attack_6_Effect");
            effect.Parent = Actor.Transform;
            effect.Position = new Vector3(0, 0.154f, 0);
        }
        
        public override void PlayAttackSound()
        {
            GameBase.Locator.AudioManager.PlaySound("ta6", 0.1f);
        }
    }
}
