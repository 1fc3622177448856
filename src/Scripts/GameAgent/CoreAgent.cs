/*
 * Runs the base core of a battle: it builds the core's max HP, damage reduction and flat defense
 * from config, tech and completed achievements, filters incoming damage through them, and ends the
 * battle when the core dies. Every HP change feeds two checks: a low-HP event pair around 30%, and
 * a scan of passive skills whose HP thresholds come from the skill table. Triggered skills (timed
 * healing, a delayed area kill, a timed immunity shield) are removed from the table as they fire,
 * so each fires once until Reset reloads attributes. Reset and SetHpPercent restart or restore the
 * core, and PlayCoreBuildAni hides it during its build animation.
 */
using GameBase;
using GameScripts.Enum;
using GameScripts.EventDefines;
using GameScripts.GameActor;
using UnityEngine;
using System.Collections.Generic;
using GameScripts.GameFunc;
using UniFramework.Utility;

namespace GameScripts.GameAgent
{
    public class CoreAgent : BuildAgent
    {
        private CoreActor _coreActor;
        
        //受伤特效
        private EnergyCoreDamageEffectActor _damageEffectActor;
        /// <summary>
        /// The HP bar sits 70 units below the core; LoadHpBar applies this offset to each new bar.
        /// </summary>
        private Vector3 _hpActorOffset = new Vector3(0, -70, 0);
        /// <summary>
        /// Maps a skill type to its parameter list: index 0 is the HP threshold in ten-thousandths,
        /// and later indices are read per skill. Entries are removed as skills fire.
        /// </summary>
        private Dictionary<int, List<int>> _skillDic = new Dictionary<int, List<int>>();
        /// <summary>
        /// SetAttribute runs before _curHp is assigned, so the core starts at the max HP it has
        /// just computed.
        /// </summary>
        protected override void Inited()
        {
            _coreActor = this.Actor as CoreActor;
            _defendSquare = new Square(this.Position, 1.2f);
            SetAttribute();
            _isImmuneShield = false;
            _curHp = this.MaxHp;
        }

        /// <summary>
        /// 设置核心的四条属性   血量上限，减伤，治疗加成，出生设置满血
        /// </summary>
        private void SetAttribute()
        {
            // Config HP is the base value, and in endless mode it is also the final max HP because
            // the steps below are skipped.
            _maxHp = GameBase.Locator.ConfigManager.GetGlobalConfig().CoreHp;
            // Returning here also leaves the skill table, the tech reduction and the achievement
            // defense at whatever values they already hold.
            if (GameBase.Locator.GameManager.IsEndlessMode)
            {
                //无尽模式不设置任何属性
                return;
            }
            InitTechAttribute();
            InitSkillDic();
            InitAchievementEffect();

        }

        //核心科技属性
        private Dictionary<int, int> _attributeDic = new Dictionary<int, int>();
        private void InitTechAttribute()
        {
            _attributeDic = CoreFunc.GetCoreTechAttributeDic();
            // Must come after the assignment above, since both getters read _attributeDic.
            _maxHp = GetCoreMaxHp();
            _techCoreDamageReduceRate = GetCoreDamageReduceRate();
        }

        private float GetCoreDamageReduceRate()
        {
            // Rates are stored in ten-thousandths: 2500 becomes 0.25, and a missing entry gives 0.
            int reduceRate = _attributeDic.ContainsKey((int)CORE_ATTRIBUTE_TYPE.DAMAGE_REDUCE) ? _attributeDic[(int)CORE_ATTRIBUTE_TYPE.DAMAGE_REDUCE] : 0;
            Debug.Log($"print reduceRate: {reduceRate}");
            return reduceRate / 10000f;
        }

        private int GetCoreMaxHp()
        {
            int rate = _attributeDic.ContainsKey((int)CORE_ATTRIBUTE_TYPE.HP) ? _attributeDic[(int)CORE_ATTRIBUTE_TYPE.HP] : 0;
            int defaultHp = GameBase.Locator.ConfigManager.GetGlobalConfig().CoreHp;
            // Example: base 1000 with rate 1234 gives 1000 * 1.1234 = 1123.4, which is rounded up
            // to 1124.
            float newHp = defaultHp * (1 + rate / 10000f);
            Debug.Log($"print hp: {defaultHp} {rate} {newHp}");
            return Mathf.CeilToInt(newHp);
        }

        //核心技能
        private void InitSkillDic()
        {
            _skillDic = CoreFunc.GetSkillDic();
        }

        //成就属性
        private int _achievementCoreDefence = 0;

        /// <summary>
        /// 恒星防御 加成
        /// </summary>
        private void InitAchievementEffect()
        {
            // Zeroed first because Reset calls this again and the sum would otherwise grow. It
            // also stays 0 when the achievement function is closed.
            _achievementCoreDefence = 0;
            if (!CommonFunc.GetIsFuncOpen((int)FUNCTION.Achievement)) return;
            Dictionary<int, int> stateDic =  GameBase.Locator.DataManager.GetAchievementStateDic();
            foreach (var item in stateDic)
            {
                // Only completed achievements count, and the parameters of those with the
                // CoreDefence effect add up into one flat defense value.
                if(item.Value != (int)ACHIEVEMENT_STATE.COMPLETE) continue;

                cfg.Achievement config = GameBase.Locator.ConfigManager.GetAchievement(item.Key);
                if (config.EffectType == (int)ACHIEVEMENT_EFFECT_TYPE.CoreDefence)
                {
                    _achievementCoreDefence += config.EffectParam;
                }
            }
        }
        private void LoadHpBar()
        {
            _hpActor = new CoreHpUIActor();
            _hpActor.Position = _hpActorOffset;
            // The new bar starts at the current HpPercent, and later changes reach it through
            // UpdateHpBar.
            _hpActor.SetProgress(HpPercent);
        }

        private void RemoveHpBar()
        {
            if (_hpActor != null)
            {
                _hpActor.Dispose();
                _hpActor = null;
            }
        }
        
        protected override BaseActor GetActor()
        {
            return new CoreActor();
        }
        
        protected override void OnDead()
        {
            // The IsDead guard means the destroyed-core achievement and the lost battle are
            // recorded only for an actual death.
            if (this.IsDead)
            {
                GameBase.Locator.DataManager.AddAchievementValueOperation((int)ACHIEVEMENT_TYPE.CoreDestroyed, 1);
                GameBase.Locator.BattleManager.EndBattle(false, true);
            }
        }

        private bool _isLowHp;
        protected override void OnHpChange()
        {
            // _isLowHp makes the 30% checks edge-triggered: the danger event fires once when HP
            // drops to 30% or below, and the recover event fires once when HP climbs back above
            // it, not on every change in between.
            if (_isLowHp == false && HpPercent <= 0.3f)
            {
                _isLowHp = true;
                GameEventDefine.CoreHpDangerousEvent.SendEventMessage();
            }
            else if (_isLowHp == true && HpPercent > 0.3f)
            {
                _isLowHp = false;
                GameEventDefine.CoreHpRecoverEvent.SendEventMessage();
            }
            // Runs on every HP change, after the low-HP check.
            CheckSkillTrigger();
        }

        private bool _isCoreBuild = true;

        public bool IsCoreBuild => _isCoreBuild;
        #region 伤害

        private float _techCoreDamageReduceRate;
        private bool _isImmuneShield = false;
        /// <summary>
        /// The shield blocks all damage before any reduction. Otherwise the flat achievement
        /// defense is subtracted first and the tech rate then scales what remains, e.g. 50 damage,
        /// defense 10 and rate 0.25 give (50 - 10) * 0.75 = 30.
        /// </summary>
        public override void TakeDamage(float damage)
        {
            if (_isImmuneShield)
            {
                return;
            }
            
            //科技－减伤
            damage = damage - this._achievementCoreDefence;
            // Keeps the hit from going negative when the defense exceeds it.
            if (damage < 0)
            {
                damage = 0;
            }

            damage = damage * (1 - _techCoreDamageReduceRate) ;

            // The second clamp covers a reduction rate above 1.
            if (damage < 0)
            {
                damage = 0;
            }
            
            base.TakeDamage(damage);
        }
        #endregion

        #region 技能被动

        /// <summary>
        /// Ids are collected first and fired after the loop because each Use* method removes its
        /// entry from _skillDic, which cannot be changed while it is being enumerated. Example: a
        /// threshold of 3000 fires once HpPercent is 0.3 or less. Ids that match no case stay in
        /// the table and are checked again on every HP change.
        /// </summary>
        private void CheckSkillTrigger()
        {
            var cacheSkill = new List<int>();
            foreach (var skill in _skillDic)
            {
                // An entry with no parameters has no threshold and never triggers.
                if (skill.Value.Count > 0)
                {
                    var hpPercent = skill.Value[0] / 10000f;
                    if (HpPercent <= hpPercent)
                    {
                        cacheSkill.Add(skill.Key);
                    }
                }
            }

            foreach (var skillId in cacheSkill)
            {
                switch (skillId)
                {
                    case (int)SKILL_TYPE.RECOVER_HP:
                        UseSkillRecover();
                        break;
                    case (int)SKILL_TYPE.KILL_ALL_MONSTER:
                        UseSkillKillAllMonster();
                        break;
                    case (int)SKILL_TYPE.IMMUNE_SHIELD:
                        UseSkillImmuneShield();
                        break;
                }
            }
            
        }

        /// <summary>
        /// Hands out a skill's parameters and deletes its entry, so a skill runs at most once until
        /// SetAttribute reloads the table. Returns null when the skill was already used or never
        /// loaded.
        /// </summary>
        private List<int> CheckCoreSkill(int skillType)
        {
            if (!_skillDic.ContainsKey(skillType))
            {
                return null;
            }

            List<int> skillParams = _skillDic[skillType];
            _skillDic.Remove(skillType);
            return skillParams;
        }

        #region a释放回血
        
        private UniTimer _recoverHpTimer;
        private CoreSkill1EffectActor _recoverHpEffectActor;
        private void UseSkillRecover()
        {
            List<int> skillParams = CheckCoreSkill((int)SKILL_TYPE.RECOVER_HP);

            if (skillParams == null)
            {
                return;
            }

            _recoverHpEffectActor = new CoreSkill1EffectActor();

            // Index 1 is the heal per tick as a share of MaxHp in ten-thousandths, and index 2 is
            // the number of ticks, e.g. 500 and 5 heal 5% of MaxHp five times.
            float recoverHpPercent = skillParams[1] / 10000f;
            int lastTime = skillParams[2];
            _recoverHpTimer = GameBase.Locator.TimerManager.CreateRepeatTimer(0, 1f, () =>
            {
                lastTime--;
                this.RecoverHp(MaxHp * recoverHpPercent);
                
                // A tick count of 0 or less still heals once before the timer and the effect are
                // cleared.
                if (lastTime <= 0)
                {
                    ClearHpRecover();
                }
            });
        }

        /// <summary>
        /// 无尽模式的回血效果
        /// </summary>
        /// <param name="percent"></param>
        public void OnEndlessHpRecover(float percent)
        {
            CoreEndlessRecoverEffectActor coreEndlessRecoverEffectActor = new CoreEndlessRecoverEffectActor();
            // Unlike the skill parameters, percent is already a fraction here: 0.1 heals 10% of
            // MaxHp.
            this.RecoverHp(MaxHp * percent);
        }

        /// <summary>
        /// Called from the timer's last tick and from Reset, and the null checks make repeated
        /// calls do nothing.
        /// </summary>
        private void ClearHpRecover()
        {
            if (_recoverHpTimer != null)
            {
                GameBase.Locator.TimerManager.RemoveTimer(_recoverHpTimer);
                _recoverHpTimer = null;
            }

            if (_recoverHpEffectActor != null)
            {
                _recoverHpEffectActor.Dispose();
                _recoverHpEffectActor = null;
            }
        }

        #endregion
        //b秒杀地面一圈怪物
        private List<Vector3> GetCirclePoints()
        {
            // Ten points on a circle of radius 2, 36 degrees apart and raised 0.33 in y: i = 0
            // gives (2, 0.33, 0) and i = 5 gives (-2, 0.33, 0).
            List<Vector3> list = new List<Vector3>();

            float radius = 2;
            int count = 10;
            int rate = 360 / count;
            float yOffset = 0.33f;
            for (int i = 0; i < count; i++)
            {
                float x = radius * Mathf.Cos(rate * i * Mathf.Deg2Rad);
                float y = radius * Mathf.Sin(rate * i * Mathf.Deg2Rad);
                list.Add(new Vector3(x, y + yOffset, 0));
            }

            return list;
        }
        private void UseSkillKillAllMonster()
        {
            float skillRadius = 3f;
            // The entry is removed at once, but the effect waits for the cast effect's LifeTime.
            List<int> skillParams = CheckCoreSkill((int)SKILL_TYPE.KILL_ALL_MONSTER);
            if(skillParams == null) return;
            CoreSkill2EffectActor coreSkill2EffectActor = new CoreSkill2EffectActor();
            GameBase.Locator.TimerManager.CreateOnceTimer(coreSkill2EffectActor.LifeTime, () =>
            {
                //动画播完再执行效果
                var array =  GetCirclePoints();
                foreach (var point in array)
                {
                    CoreSkill2BulletEffectActor effectActor = new CoreSkill2BulletEffectActor();
                    effectActor.Position = point;
                }

                // Radius 3 and parameter indices 1 and 2 go to the battle agent, which carries out
                // the kill.
                GameBase.Locator.BattleManager.BattleAgent.ExecCoreSkillKillAll(skillRadius, skillParams[1], skillParams[2]);
            });
        }

        private UniTimer _immuneShieldTimer;
        private CoreSkill3EffectActor _immuneShieldEffectActor;
        private void UseSkillImmuneShield()
        {
            List<int> skillParams = CheckCoreSkill((int)SKILL_TYPE.IMMUNE_SHIELD);
            if(skillParams == null) return;
            
            _immuneShieldEffectActor = new CoreSkill3EffectActor();
            
            // While this flag is set, TakeDamage drops all damage and PlayDamageEffect shows
            // nothing.
            _isImmuneShield = true;
            int immuneShieldTime = skillParams[1];
            //清掉受伤特效
            RemoveDamageEffect();
            // skillParams[1] is passed as the timer duration, and when the timer fires the shield
            // ends through ClearImmuneShield.
            _immuneShieldTimer =
                GameBase.Locator.TimerManager.CreateOnceTimer(immuneShieldTime, ClearImmuneShield);
        }

        /// <summary>
        /// Reset calls this as well, so it also removes a timer that has not fired yet. Repeated
        /// calls only reset the flag, because the handles are already null.
        /// </summary>
        private void ClearImmuneShield()
        {
            _isImmuneShield = false;
            if (_immuneShieldTimer != null)
            {
                GameBase.Locator.TimerManager.RemoveTimer(_immuneShieldTimer);
                _immuneShieldTimer = null;
            }

            if (_immuneShieldEffectActor != null)
            {
                _immuneShieldEffectActor.Dispose();
                _immuneShieldEffectActor = null;
            }
        }

        #endregion
        #region 切换状态，重置血量
        /// <summary>
        /// 重置核心
        /// </summary>
        /// <param name="isStart">是否开始战斗</param>
        public void Reset(bool isStart)
        {
            // Starting a battle gives the core an HP bar, and any other reset removes it.
            if (isStart)
            {
                LoadHpBar();
            }
            else
            {
                RemoveHpBar();
            }
            // Re-running SetAttribute reloads the skill table, so used skills become available
            // again, and recomputes MaxHp before HP is refilled to it.
            SetAttribute();
            _curHp = this.MaxHp;
            _isImmuneShield = false;
            UpdateHpBar();
            //清掉受伤特效
            RemoveDamageEffect();
            // Cancels any running shield or heal, so neither carries over into the reset state.
            ClearImmuneShield();
            ClearHpRecover();
        }

        /// <summary>
        /// 设置剩余血量
        /// </summary>
        /// <param name="percent"></param>
        public void SetHpPercent(float percent)
        {
            // Rounded up: MaxHp 1150 at 0.333 gives 382.95, which is stored as 383.
            _curHp = Mathf.CeilToInt(MaxHp * percent);
            UpdateHpBar();
        }
        #endregion
        
        
        
        
        protected override void OnTakeDamage(float damage)
        {
            base.OnTakeDamage(damage);
            PlayDamageEffect();
        }

        #region 受击烟雾
        
        private void PlayDamageEffect()
        {
            if (_isImmuneShield)
            {
                return;
            }
            // Repeated hits reuse one smoke effect by restarting its timer. A new effect is made
            // only when none exists or the old one has been disposed.
            if (_damageEffectActor != null && _damageEffectActor.IsDisposed == false)
            {
                _damageEffectActor.ResetTimer();
            }
            else
            {
                _damageEffectActor = new EnergyCoreDamageEffectActor("EnergyCoreDamage");
                // Parenting to the core's transform makes the smoke follow the core.
                _damageEffectActor.Parent = this.Actor.Transform;
                _damageEffectActor.Position = new Vector3(0, 0, 0);
            }
        }

        private void RemoveDamageEffect()
        {
            if (_damageEffectActor != null)
            {
                _damageEffectActor.Dispose();
                _damageEffectActor = null;
            }
        }
        
        #endregion


        public void PlayCoreBuildAni()
        {
            // IsCoreBuild reads false and the core has zero scale until the build effect unloads
            // and ShowAll restores scale one.
            HideAll();
            CoreBuildEffectActor coreBuildEffectActor = new CoreBuildEffectActor();
            coreBuildEffectActor.SetActorUnload(ShowAll);
        }

        private void HideAll()
        {
            _isCoreBuild = false;
            this.Actor.Scale = Vector3.zero;
            // The HP bar exists only after Reset(true), hence the null check.
            if (_hpActor != null)
                _hpActor.Scale = Vector3.zero;
        }

        private void ShowAll()
        {
            _isCoreBuild = true;
            this.Actor.Scale = Vector3.one;
            if (_hpActor != null)
                _hpActor.Scale = Vector3.one;
        }
    }
}
