/*
 * Reads a monster's skill ids from config once, at construction, and splits them into passive
 * traits and timed active skills. Resist, damage-reduction and shield skills only set flags and
 * parameters that other code reads through the properties and getters. The five active types get a
 * countdown in a dictionary. UpdateCoolDown must run every frame: it subtracts the frame time and
 * fires each skill that reached zero through ExecSkill, which announces the skill and dispatches
 * it by type, then resets that countdown from config. Integer config parameters that hold rates
 * are divided by 10000.
 */
using System.Collections.Generic;
using UnityEngine;
using GameBase;
using cfg;
using GameScripts.Enum;
using GameScripts.GameAgent;
using GameScripts.GameActor;


namespace GameScripts.GameBattle
{
    /// <summary>
    /// 怪物技能管理
    /// </summary>
    public class MonsterSkillManager
    {
        /// <summary>
        /// 技能所属怪物
        /// </summary>
        private MonsterAgent _monsterAgent;
        /// <summary>
        /// 技能id列表
        /// </summary>
        private List<int> _skillIdList;

        /// <summary>
        /// 是否抵抗击飞
        /// </summary>
        private bool _isResistKnock;
        /// <summary>
        /// 是否抵抗眩晕
        /// </summary>
        private bool _isResistStun;
        /// <summary>
        /// 是否抵抗减速
        /// </summary>
        private bool _isResistSlow;
        public bool IsResistKnock => _isResistKnock;
        public bool IsResistSlow => _isResistSlow;
        public bool IsResistStun => _isResistStun;

        /// <summary>
        /// 减伤比率参数 生命上限
        /// </summary>
        private (float, float) _damageReductionParams;
        private float _shieldValueHpPercent; // 护盾伤害比例
        /// <summary>
        /// Remaining seconds per active skill id; index 0 of an active skill's parameters is its
        /// cooldown.
        /// </summary>
        private Dictionary<int, float> _coolDownDic = new Dictionary<int, float>(); // 怪物技能冷却时间字典
        private bool _isSkillShield;
        private bool _isDamageReduction;
        public bool IsSkillShield => _isSkillShield;
        public bool IsDamageReduction => _isDamageReduction;
        /// <summary>
        /// Init runs at once, so the config manager must already be loaded when a monster's skill
        /// manager is built.
        /// </summary>
        public MonsterSkillManager(MonsterAgent monsterAgent, List<int> skillIdList)
        {
            _monsterAgent = monsterAgent;
            _skillIdList = skillIdList;
            Init();
        }

        private void Init()
        {
            foreach (int skillId in _skillIdList)
            {
                Debug.Log($"怪物使用技能 {skillId}");
                MonsterSkill cfg = Locator.ConfigManager.GetMonsterSkill(skillId);
                if (cfg == null)
                {
                    Debug.LogError($"缺少怪物技能配置 {skillId}");
                    continue;
                }
                if (cfg.Type == (int)MONSTER_SKILL_TYPE.ResistKnock)
                {
                    _isResistKnock = true;
                }
                else if (cfg.Type == (int)MONSTER_SKILL_TYPE.ResistSlow)
                {
                    _isResistSlow = true;
                }
                else if (cfg.Type == (int)MONSTER_SKILL_TYPE.ResistStun)
                {
                    _isResistStun = true;
                }
                else if (cfg.Type == (int)MONSTER_SKILL_TYPE.DamageReduction)
                {
                    _isDamageReduction = true;
                    // Parameter 0 is the HP-loss step and parameter 1 is the reduction per step,
                    // both divided by 10000 and used by GetSkillDamageReduction. A second skill of
                    // this type overwrites the first.
                    _damageReductionParams = (cfg.SkillParams[0] / 10000f, cfg.SkillParams[1] / 10000f);
                }
                else if (cfg.Type == (int)MONSTER_SKILL_TYPE.Shield)
                {
                    _isSkillShield = true;
                    // Fraction of max HP used for the shield, for example 1500 becomes 0.15.
                    _shieldValueHpPercent = cfg.SkillParams[0] / 10000f;
                }
                else if (cfg.Type == (int)MONSTER_SKILL_TYPE.HpRecover ||cfg.Type == (int)MONSTER_SKILL_TYPE.SpeedUp ||cfg.Type == (int)MONSTER_SKILL_TYPE.Disturb ||cfg.Type == (int)MONSTER_SKILL_TYPE.Summon ||cfg.Type == (int)MONSTER_SKILL_TYPE.Missile)
                {
                    // The first cast comes one full cooldown after creation. Dictionary.Add throws
                    // if the same active skill id is listed twice.
                    _coolDownDic.Add(skillId, cfg.SkillParams[0]);
                }
            }
        }

        /// <summary>
        /// Subtracts Time.deltaTime from every countdown, then fires the skills that are due.
        /// </summary>
        public void UpdateCoolDown()
        {
            List<int> skillIdList = new List<int>();   
            // Iterates over a copy of the keys so that writing values back cannot disturb the
            // enumeration.
            foreach (var key in new List<int>(_coolDownDic.Keys))
            {
                _coolDownDic[key] -= Time.deltaTime;
                if (_coolDownDic[key] <= 0)
                {
                    skillIdList.Add(key);
                }
            }

            // Due skills are gathered first and run in a second loop, so every countdown ticks
            // before any skill executes or resets.
            foreach (int skillId in skillIdList)
            {
                ExecSkill(skillId);
                // Resets to the full cooldown and drops any overshoot: with cooldown 5 and a frame
                // that leaves -0.02, the next cast still waits 5 seconds.
                _coolDownDic[skillId] = Locator.ConfigManager.GetMonsterSkill(skillId).SkillParams[0];
            }

        }

        /// <summary>
        /// Fetches the config again by id and sends the skill description in the boss-skill event
        /// before the type handler runs. Types other than the five active ones do nothing here.
        /// </summary>
        private void ExecSkill(int skillId)
        {
            MonsterSkill cfg = Locator.ConfigManager.GetMonsterSkill(skillId);
            int type = cfg.Type;
            // 发送技能使用事件
            GameScripts.EventDefines.GameEventDefine.StageBossSkillEvent.SendEventMessage(cfg.SkillDes);
            if (type == (int)MONSTER_SKILL_TYPE.HpRecover) // 吸血
            {
                ExecRecoverHpSkill(skillId);
            }
            else if (type == (int)MONSTER_SKILL_TYPE.SpeedUp) // 加速
            {
                ExecSpeedUpSkill(skillId);
            }
            else if (type == (int)MONSTER_SKILL_TYPE.Summon) // 召唤
            {
                ExecSummonSkill(skillId);
            }
            else if (type == (int)MONSTER_SKILL_TYPE.Disturb) // 干扰
            {
                ExecDisturbSkill(skillId);
            }
            else if (type == (int)MONSTER_SKILL_TYPE.Missile) // 导弹轰击
            {
                ExecMissileSkill(skillId);
            }
        }

        private void ExecRecoverHpSkill(int skillId) // 回血
        {
            MonsterSkill cfg = Locator.ConfigManager.GetMonsterSkill(skillId);
            // Each handler returns early if the config has too few parameters, because index 0 is
            // taken by the cooldown.
            if (cfg.SkillParams.Count < 2) return;

            // Parameter 1 divided by 10000 is passed as the fraction, so 5000 becomes 0.5.
            _monsterAgent.RecoverLosePercentHp(cfg.SkillParams[1] / 10000f);
            
            // The effect is parented to the monster's transform so it follows the monster.
            EffectActor effect = new EffectActor("boss_jn_1001_0_pre");
            effect.Parent = _monsterAgent.Actor.Transform;
        }

        private void ExecSpeedUpSkill(int skillId) // 加速
        {
            MonsterSkill cfg = Locator.ConfigManager.GetMonsterSkill(skillId);
            if (cfg.SkillParams.Count < 3) return;

            BattleAgentBase battleAgent = Locator.BattleManager.BattleAgent;
            if (battleAgent != null)
            {
                // Parameter 1 divided by 10000 is the rate and parameter 2 is the duration. Both
                // go to the battle agent together with this monster's guid as the source.
                battleAgent.ApplyAllMonsterSpeedUp(_monsterAgent.MonsterGuid, cfg.SkillParams[1] / 10000f, cfg.SkillParams[2]);
            }

            EffectActor effect = new EffectActor("boss_jn_2001_0_pre");
            effect.Parent = _monsterAgent.Actor.Transform;
        }

        private void ExecSummonSkill(int skillId) // 召唤
        {
            MonsterSkill cfg = Locator.ConfigManager.GetMonsterSkill(skillId);
            BattleAgentBase battleAgent = Locator.BattleManager.BattleAgent;
            if (battleAgent != null)
            {
                // 支持多种召唤组合 (count ,monsterId)
                int count = (cfg.SkillParams.Count - 1) / 2;
                // After the cooldown at index 0, the parameters come in pairs, so the pair count
                // is (Count - 1) / 2. With 5 parameters that gives 2 pairs, at indices 1-2 and
                // 3-4. A trailing unpaired parameter is ignored.
                for (int i = 0; i < count; i++)
                {
                    // Each pair is passed in the order it is stored, along with the summoner's
                    // guid and wave index.
                    battleAgent.SummonMonster(_monsterAgent.MonsterGuid, _monsterAgent.WaveIndex, cfg.SkillParams[i * 2 + 1], cfg.SkillParams[i * 2 + 2]);
                }
            }
        }

        private void ExecDisturbSkill(int skillId) // 干扰
        {
            MonsterSkill cfg = Locator.ConfigManager.GetMonsterSkill(skillId);
            if (cfg.SkillParams.Count < 4) return;

            // Parameter 1 is how many living towers are hit. Each of them gets its own disturb
            // buff, using parameter 2 divided by 10000 as the rate and parameter 3 as the
            // duration.
            foreach (var tower in Locator.GameManager.BattleField.GetRandomTowerAgent(cfg.SkillParams[1]))
            {
                tower.ApplyBuff(new TowerBuff.TowerDisturbBuff(_monsterAgent.MonsterGuid, tower, cfg.SkillParams[2] / 10000f, cfg.SkillParams[3]));
            }
        }

        private void ExecMissileSkill(int skillId) // 导弹
        {
            MonsterSkill cfg = Locator.ConfigManager.GetMonsterSkill(skillId);
            // Parameter 1 is how many living towers the missiles target.
            if (cfg.SkillParams.Count < 2) return;

            foreach (var tower in Locator.GameManager.BattleField.GetRandomTowerAgent(cfg.SkillParams[1]))
            {
                // Damage lands only when the missile effect completes. The closure reads the
                // monster's Damage at that moment, not at cast time.
                tower.PlayMonsterMissileEffect().SetOnComplete(() => {
                    // A tower that died while the missile was in flight takes no damage.
                    if (tower.IsDead) return;
                    tower.TakeDamage(_monsterAgent.Damage);
                });
            }
        }

        /// <summary>
        /// 获取技能减伤比率
        /// </summary>
        /// <returns></returns>
        public float GetSkillDamageReduction()
        {
            // A zero step means no damage-reduction skill was configured, because the tuple
            // defaults to zeros. The check also avoids a division by zero.
            if (_damageReductionParams.Item1 == 0)
            {
                return 0;
            }
            float hpPercent = _monsterAgent.HpPercent;
            // With a step of 0.1 and 0.05 per step, at 60% HP the result is (1 - 0.6) / 0.1 * 0.05
            // = 0.2. The value grows linearly, not in whole steps, and is not clamped.
            return (1 - hpPercent) / _damageReductionParams.Item1 * _damageReductionParams.Item2;
        }

        public int GetShieldValue()
        {
            if (!_isSkillShield)
            {
                return 0;
            }

            // Max HP times the configured fraction, rounded down: 20000 max HP with parameter 1500
            // gives 3000.
            return Mathf.FloorToInt(_monsterAgent.MaxHp * _shieldValueHpPercent);
        }

        public void OnShieldBreak()
        {
            // Removes the shield slow as the negated CodeConfig rate, using the same sign rule as
            // the slowing buff, then adds the quick factor and removes the shield effect.
            _monsterAgent.RemoveSpeedFactor(-CodeConfig.MonsterShieldSlowRate);
            _monsterAgent.AddSpeedFactor(CodeConfig.MonsterShieldQuickRate);
            _monsterAgent.RemoveBossShieldEffectActor();
        }
    }
}
