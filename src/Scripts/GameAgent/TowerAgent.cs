/*
 * Models a tower in battle: its stats, hit points, attack chain, UI bars and a state machine that
 * cycles through build, idle, attack and destroy states. ResetData rebuilds every stat from the
 * tower's saved data and config, then layers tech, equipment, collection and achievement bonuses
 * in normal mode or endless-mode attributes, and finally clears buffs and restores full HP. Update
 * ticks the state machine and the buff manager; the states call back into ExecAttack, Attack,
 * LoadHpBar, RemoveHpBar and Hide. Damage, attack speed, max HP and hit chance are computed on
 * each read from base values times summed factors, so Add/Remove factor calls take effect at once.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts.DataModel;
using GameScripts.Enum;
using GameScripts.GameActor;
using GameScripts.GameFunc;
using GameScripts.GameAgent.TowerFsm;
using System;
using cfg;
using GameScripts.EventDefines;
using GameScripts.GameBattle.TowerBuff;
using GameScripts.GameData;
using GameScripts.EndlessGameAgent;
using UniFramework.Machine;
using UnityEngine;

namespace GameScripts.GameAgent
{
    public class TowerAgent : BuildAgent
    {
        /// <summary>
        /// Screen-space offset of the HP bar from the tower's projected position.
        /// </summary>
        private Vector3 _hpActorOffset = new Vector3(0, -35, 0);
        private string _towerGuid;

        protected StateMachine _stateMachine;

        private cfg.Tower _towerConfig;
        private MonsterAgent _targetMonster;
        private TowerBuffManager _buffManager;

        /// <summary>
        /// Filled by FsmTowerIdle with the full target list it finds; TargetMonster is its first
        /// element.
        /// </summary>
        public List<MonsterAgent> TargetMonsterList { get; set; } = new List<MonsterAgent>();
        public EndlessTowerAttribute EndlessTowerAttribute { get; set; } = new EndlessTowerAttribute(null);
        public TowerActor TowerActor => _actor as TowerActor;
        protected Vector3 _firePosition;
        protected TOWER_TYPE _towerType;
        private TowerUIActor _towerUIActor = null;

        public List<EquipEntrySaveData> EquipEntryList { get; set; } = new List<EquipEntrySaveData>();
        
        private bool _isUIVisible;
        
        private int _damage;
        private int _damageType;
        /// <summary>
        /// Factors such as this one start at 1 and have bonuses added to them, so 1 means no
        /// change.
        /// </summary>
        private float _damageIncrease = 1f;
        protected float _damageIncreaseSkill;
        private float _attackRange;
        private float _attackSpeed;
        protected float _attackSpeedFactor = 1f;
        protected float _attackSpeedFactorSkill;
        private float _hpIncrease = 1f;
        
        /// <summary>
        /// Share of incoming damage that lands; collection DAMAGE_REDUCE lowers it.
        /// </summary>
        private float _hitPercent = 1f;
        /// <summary>
        /// Fraction taken off Damage; a rate of 0.3 leaves 70% of the output.
        /// </summary>
        private float _disturbRate;
        /// <summary>
        /// Flat amount taken off each hit in TakeDamage, summed from completed achievements.
        /// </summary>
        private int _achievementTowerDefence;
        private DisturbEffectActor _disturbEffectActor;
        
        public TowerAgent(string towerGuid)
        {
            _towerGuid = towerGuid;
            // The tower's data must already exist here, because ResetData reads it through the
            // tower guid.
            ResetData();
        }
        
        #region Info Get Method

        public float AttackRange => _attackRange;

        public int TowerDefence => _achievementTowerDefence;

        public string TowerGuid => _towerGuid;

        public MonsterAgent TargetMonster
        {
            get => _targetMonster;
            set => _targetMonster = value;
        }

        public int BaseDamage => _damage;

        public int DamageType => _damageType;

        /// <summary>
        /// Example: a base of 1000 with _hpIncrease 1.1 and an endless bonus of 0.05 gives
        /// floor(1000 * 1.15) = 1150.
        /// </summary>
        public override int MaxHp => Mathf.FloorToInt(_maxHp * HpIncreasePercent);

        /// <summary>
        /// Example: config AttackSpeed 15000 becomes 1.5 in ResetData; factor 1 plus skill 0.2
        /// gives 1.8 attacks per second.
        /// </summary>
        public float AttackSpeed => _attackSpeed * (_attackSpeedFactor + _attackSpeedFactorSkill);

        public float HpIncreasePercent => _hpIncrease + EndlessTowerAttribute.HpIncreasePercent;

        /// <summary>
        /// If the factors sum to zero, AttackSpeed is 0 and float division gives infinity, so no
        /// attack interval is ever reached.
        /// </summary>
        public float AttackInterval => 1.0f / (AttackSpeed);

        public TOWER_TYPE TowerType => _towerType;

        public float DamageIncreaseEquipEntry { get; set; }

        #endregion

        #region Attribute Related

        public int AttackTimesInStage { get; set; }

        public int AttackIncreaseByAttackTimes { get; set; }

        /// <summary>
        /// 上次攻击的时间
        /// </summary>
        public float LastAttackTime { get; set; }

        /// <summary>
        /// 获取技能效果加成
        /// </summary>
        public Dictionary<int, int> SkillDic
        {
            get
            {
                Dictionary<int, int> skillDic = Locator.DataManager.GetTowerData(_towerGuid).SkillDic;
                if (Locator.GameManager.IsEndlessMode)
                {
                    skillDic = new Dictionary<int, int>();
                    Dictionary<int, int> extraSkillDic =
                        Locator.BattleManager.EndlessBattleAgent?.GetTowerSkillEffectDic(((int)_towerType));
                    if (extraSkillDic != null)
                    {
                        foreach (var pair in extraSkillDic)
                        {
                            skillDic[pair.Key] = skillDic.ContainsKey(pair.Key) ? skillDic[pair.Key] + pair.Value : pair.Value;
                        }
                    }
                }

                return skillDic;
            }
        }

        /// <summary>
        /// Example: base 100, summed increases 1.2 + 0 + 0.1 + 0 = 1.3 and disturb rate 0.25 give
        /// ceil(100 * 1.3 * 0.75) = ceil(97.5) = 98.
        /// </summary>
        public int Damage => Mathf.CeilToInt(
            _damage *
            (_damageIncrease + _damageIncreaseSkill +
             DamageIncreaseEquipEntry +
             EndlessTowerAttribute.DamageIncreasePercent) * (1 - _disturbRate));

        /// <summary>
        /// Clamped to 0..1 so that a large endless hit decrease cannot make incoming damage
        /// negative.
        /// </summary>
        public float HitPercent => Mathf.Clamp(_hitPercent - EndlessTowerAttribute.HitDecreasePercent, 0, 1);

        public float CritRate => EndlessTowerAttribute.CriticalPercent;

        /// <summary>
        /// Critical hits deal 1.5 times damage plus any endless bonus.
        /// </summary>
        public float CritDamage => 1.5f + EndlessTowerAttribute.CriticalDamagePercent;
        
        #endregion

        protected override BaseActor GetActor()
        {
            // Relies on _towerConfig, which ResetData sets in the constructor.
            return new TowerActor(_towerConfig.Image + "_Tower");
        }

        #region State Machine

        /// <summary>
        /// Builds a new machine on each call, so each start begins from a fresh set of nodes.
        /// </summary>
        protected virtual void InitStateMachine()
        {
            _stateMachine = new StateMachine(this);

            _stateMachine.AddNode<FsmTowerAttack>();
            _stateMachine.AddNode<FsmTowerIdle>();
            _stateMachine.AddNode<FsmTowerBuild>();
            _stateMachine.AddNode<FsmTowerDestroy>();
        }

        public float ProgressDelayTime { get; set; }

        public void StartStateMachineBuild(float delayTime)
        {
            // Must be set before Run, because FsmTowerBuild reads it in OnEnter.
            ProgressDelayTime = delayTime;
            InitStateMachine();
            _stateMachine.Run<FsmTowerBuild>();
        }

        public void StartStateMachineIdle()
        {
            InitStateMachine();
            _stateMachine.Run<FsmTowerIdle>();
        }
        
        #endregion

        /// <summary>
        /// Compares the machine's current node name with the build state's full type name.
        /// </summary>
        private bool IsTowerBuilding => _stateMachine.CurrentNode == typeof(FsmTowerBuild).FullName;

        #region Tower Attribute Setting
        

        public void Update(float deltaTime)
        {
            // Both updates are null-conditional, so this does nothing before a state machine is
            // started.
            _stateMachine?.Update();
            _buffManager?.UpdateBuffs();
        }
        
        public void InitDefenceSquare()
        {
            _defendSquare = new Square(Position, 0.6f);
        }
        
        #endregion

        #region UI

        /// <summary>
        /// Makes the bar only when UI is visible, no bar exists yet and, unless isForce is set, the
        /// tower is not being built; FsmTowerBuild.OnExit passes true.
        /// </summary>
        public void LoadHpBar(bool isForce = false)
        {
            if (!_isUIVisible)
            {
                return;
            }
            
            if (!isForce && IsTowerBuilding)
            {
                return;
            }
                
            if (_hpActor != null)
            {
                return;
            }

            _towerUIActor = new TowerUIActor();
            _hpActor = _towerUIActor;
            _hpActor.Position = GameUtils.WorldToScreenPoint(Locator.UIManager.BattleUICanvasRect, Position) +
                                _hpActorOffset;
            _hpActor.SetProgress(HpPercent);
            
            UpdateTowerInfo();
        }
        
        public void SetHpPercent(float hpPercent)
        {
            // Example: MaxHp 1150 at 0.5 gives floor(575) = 575.
            _curHp = Mathf.FloorToInt(MaxHp * hpPercent);
            UpdateHpBar();
        }


        public void UpdateTowerInfo()
        {
            _towerUIActor?.SetLevel(_towerConfig.Level);
        }
        
        public void RemoveHpBar()
        {
            _hpActor?.Dispose();
            _hpActor = null;
        }
        #endregion

        #region Attack / Take Damage

        public virtual bool GetIsChangeTarget() => TargetMonster == null || TargetMonster.IsDead;

        /// <summary>
        /// Recomputes the equipment-entry bonus on each hit, then sends the tower to the destroy
        /// state once it is dead.
        /// </summary>
        protected override void OnTakeDamage(float damage)
        {
            UpdateDamageIncreaseEquipEntry();
            
            if (IsDead)
            {
                _stateMachine.ChangeState<FsmTowerDestroy>();
            }
        }

        /// <summary>
        /// 统一攻击入口
        /// 有些Tower不适用该入口，需根据逻辑重写
        /// </summary>
        public virtual void ExecAttack()
        {
            // Default entry point; subclasses can replace this with their own attack states.
            _stateMachine.ChangeState<FsmTowerAttack>();
        }
        
        public virtual Vector3 GetFirePosition()
        {
            // Vector3.zero marks "not yet computed", so the position is cached from the tower's
            // Position on first use.
            if (_firePosition == Vector3.zero)
            {
                _firePosition = Position + new Vector3(0f, 0.18f, 0f);
            }

            return _firePosition;
        }

        public override void TakeDamage(float damage)
        {
            // Example: 50 incoming at HitPercent 0.8 gives 40; minus defence 5 gives 35. Results
            // below zero are raised to 0 so the hit never heals.
            damage *= HitPercent;
            damage -= _achievementTowerDefence;
            damage = damage < 0 ? 0 : damage;
            base.TakeDamage(damage);
        }

        #endregion

        #region Attack Order Method

        public override void OnUnload()
        {
            // Leaving the build state runs FsmTowerBuild.OnExit, which disposes the progress bar
            // and loads the HP bar; the next line then removes that bar.
            if (IsTowerBuilding)
            {
                _stateMachine.ChangeState<FsmTowerIdle>();
            }
            RemoveHpBar();
        }

        /// <summary>
        /// Order: count the attack and grant items, play the effect and sound, then fire a bullet
        /// at the current target.
        /// </summary>
        public void Attack()
        {
            AttackLogicEffect();
            PlayAttackEffect();
            PlayAttackSound();
            CreateBullet();
        }

        /// <summary>
        /// 播放攻击音效
        /// 该方法应当被子类覆写
        /// </summary>
        public virtual void PlayAttackSound()
        {
            Locator.AudioManager.PlaySound("ta1");
        }

        /// <summary>
        /// 攻击伴随的逻辑
        /// </summary>
        public void AttackLogicEffect()
        {
            CalculateEquipEntryDamageIncrease();

            List<TypeItemValue> towerAttackGainItemList = EquipFunc.GetTowerAttackGainItemList(_towerGuid);
            if (towerAttackGainItemList.Count > 0)
            {
                Locator.DataManager.GainItemOperation(towerAttackGainItemList, isNotice: true);
            }
        }

        private void CalculateEquipEntryDamageIncrease()
        {
            AttackTimesInStage += 1;
            // Integer division: attacks 1 to 9 give 0, the 10th gives 1 and the 20th gives 2; the
            // bonus is recomputed only when this count rises.
            int attackTimesIncrease = AttackTimesInStage / 10; //每增加10次攻击 增加1层
            if (attackTimesIncrease > AttackIncreaseByAttackTimes)
            {
                AttackIncreaseByAttackTimes = attackTimesIncrease;
                UpdateDamageIncreaseEquipEntry();
            }
        }

        private void UpdateDamageIncreaseEquipEntry()
        {
            // In endless mode DamageIncreaseEquipEntry keeps whatever value it already holds.
            if (Locator.GameManager.IsEndlessMode)
            {
                return;
            }
            
            Debug.Log("UpdateDamageIncreaseEquipEntry");
            DamageIncreaseEquipEntry = EquipFunc.GetDamageIncreaseEquipEntry(_towerGuid);
        }

        protected override void OnDead()
        {
            base.OnDead();
            Locator.DataManager.AddAchievementValueOperation((int)ACHIEVEMENT_TYPE.TowerDestroyed, 1);
        }

        public virtual void CreateBullet()
        {
            Locator.BattleManager.BattleAgent?.CreateBullet(TowerGuid, _targetMonster);
        }

        public virtual void PlayAttackEffect()
        {
            EffectActor effectActor = new EffectActor("Attack_1_Effect");
            effectActor.Parent = Actor.Transform;
            effectActor.Position = new Vector3(0f, 0.154f, 0f);
        }

        #endregion

        public void Hide() => Scale = Vector3.zero;

        public void Show() => Scale = Vector3.one;

        #region Reset Method

        /// <summary>
        /// 重置逻辑
        /// </summary>
        public void Reset(bool isStart)
        {
            // Rebuilds stats first; a tower that is still being built returns here and keeps
            // building without a state or HP reset.
            ResetData();
            
            if (IsTowerBuilding)
            {
                return;
            }
            
            ResetTowerState();
        }

        private void ResetTowerState()
        {
            // Restores full HP, refreshes the bar and level, makes the tower visible again and
            // restarts it in idle.
            _curHp = MaxHp;
            UpdateHpBar();
            UpdateTowerInfo();
            Show();
            _stateMachine.Run<FsmTowerIdle>();
        }

        public void Upgrade()
        {
            ResetData();
            UpdateTowerInfo();
            PlayUpgradeEffect();
        }

        public void Equip()
        {
            ResetData();
        }

        public void OnTowerTechUpgrade()
        {
            ResetData();
        }

        public void ResetData()
        {
            TowerData towerData = Locator.DataManager.GetTowerData(_towerGuid);
            int towerId = towerData.Id;
            int towerLevel = towerData.Level;
            _attackRange = towerData.AttackRange;
            _towerConfig = Locator.ConfigManager.GetTower(towerId, towerLevel);
            _towerType = (TOWER_TYPE)_towerConfig.Type;

            _damage = _towerConfig.Attack;
            _attackSpeed = _towerConfig.AttackSpeed / 10000f;
            _maxHp = _towerConfig.Hp;
                
            _attackSpeedFactor = 1f;
            _damageIncrease = 1f;
            _hpIncrease = 1f;
            _hitPercent = 1f;
            _damageType = _towerConfig.DamageType;
            // A new buff manager is made on each reset, so buffs from before the reset are
            // dropped.
            _buffManager = new TowerBuffManager();

            // Normal mode stacks tech, equipment, collection and achievement bonuses; endless mode
            // uses only endless attributes. Both paths clear the skill factors through
            // ResetExtraInfo.
            if (!Locator.GameManager.IsEndlessMode)
            {
                ResetTechInfo();
                ResetEquipInfo();
                ResetCollectionInfo();
                ResetAchievementEffect();
                ResetExtraInfo();
            }
            else
            {
                ResetEndlessEffect();
            }
            ResetBuffInfo();

            // A full heal on every reset, including upgrades and re-equips.
            _curHp = MaxHp;
            
            UpdateDamageIncreaseEquipEntry();
            GameEventDefine.TowerInfoUpdateEvent.SendEventMessage(_towerGuid);
        }

        public void ResetEndlessEffect()
        {
            // MaxHp is read before and after swapping the endless attributes so that damage
            // already taken is kept: 1000 to 1200 with 600 HP left gives 800.
            int lastMaxHp = MaxHp;
            Dictionary<int, int> endlessTowerEffectDic = Locator.BattleManager.EndlessBattleAgent?.GetTowerAttributeDic((int)_towerType);
            EndlessTowerAttribute = new EndlessTowerAttribute(endlessTowerEffectDic);
            int deltaHp = MaxHp - lastMaxHp;
            if (deltaHp > 0)
            {
                _curHp += deltaHp;
                _hpActor?.SetProgress(HpPercent);
            }
            ResetExtraInfo();
        }

        /// <summary>
        /// 更新成就效果
        /// </summary>
        private void ResetAchievementEffect()
        {
            _achievementTowerDefence = 0;
            // Stays at 0 defence while the achievement function is closed.
            if (!CommonFunc.GetIsFuncOpen((int)FUNCTION.Achievement))
            {
                return;
            }
            
            Dictionary<int, int> achievementStateDic = Locator.DataManager.GetAchievementStateDic();
            foreach (var pair in achievementStateDic)
            {
                if (pair.Value == (int)ACHIEVEMENT_STATE.COMPLETE)
                {
                    Achievement achievementConfig = Locator.ConfigManager.GetAchievement(pair.Key);
                    if (achievementConfig.EffectType == (int)ACHIEVEMENT_EFFECT_TYPE.TowerDefence)
                    {
                        _achievementTowerDefence += achievementConfig.EffectParam;
                    }
                }
            }
        }

        protected virtual void ResetEquipInfo()
        {
            EquipEntryList.Clear();
            // Equipment slots run from 1 to 6; an empty guid means the slot is unused.
            for (int i = 1; i <= 6; ++i)
            {
                string equipPosGuid = Locator.DataManager.GetTowerEquipGuid((int)_towerType, i);
                if (!string.IsNullOrEmpty(equipPosGuid))
                {
                    EquipData equipData = Locator.DataManager.GetEquipData(equipPosGuid);
                    foreach (var pair in equipData.AttributeList)
                    {
                        switch ((ATTRIBUTE_TYPE)pair.Key)
                        {
                            case ATTRIBUTE_TYPE.HP:
                                // HP and ATTACK add flat amounts; ATTACK_SPEED is in
                                // ten-thousandths, so 500 adds 0.05 to the speed factor.
                                _maxHp += pair.Value; 
                                break;
                            case ATTRIBUTE_TYPE.ATTACK:
                                _damage += pair.Value;
                                break;
                            case ATTRIBUTE_TYPE.ATTACK_SPEED:
                                AddAttackSpeedFactor(pair.Value / 10000f);
                                break;
                        }
                    }
                    
                    if (equipData.DicEquipEntry != null)
                    {
                        foreach (var pair in equipData.DicEquipEntry)
                        {
                            // The check takes the equipment id and slot rather than the entry, so
                            // it gives the same answer for every entry of one piece.
                            if (EquipFunc.GetEntryIsValid(equipData.Id, i))
                            {
                                EquipEntryList.Add(pair.Value);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// 重置技能效果
        /// </summary>
        protected virtual void ResetBuffInfo()
        {
            // Also clears the disturb effect visual and zeroes the disturb rate, so a reset ends
            // any disturbance.
            RemoveDisturbEffect();
            _buffManager.ClearAllBuff();
            _disturbRate = 0;
        }

        public void AddDisturbRate(float rate)
        {
            // Rates add up: two calls of 0.2 give 0.4, which Damage turns into a factor of 0.6.
            _disturbRate += rate;
        }

        public void RemoveDisturbRate(float rate)
        {
            _disturbRate -= rate;
        }

        protected virtual void ResetTechInfo()
        {
            Dictionary<ATTRIBUTE_TYPE, int> towerTechAttributeDic =
                TowerFunc.GetTowerTechAttribute((int)_towerType);
            foreach (var pair in towerTechAttributeDic)
            {
                // Attribute types other than HP, ATTACK and DAMAGE_INCREASE are ignored here.
                switch (pair.Key)
                {
                    case ATTRIBUTE_TYPE.HP:
                        _maxHp += pair.Value;
                        break;
                    case ATTRIBUTE_TYPE.ATTACK:
                        _damage += pair.Value;
                        break;
                    case ATTRIBUTE_TYPE.DAMAGE_INCREASE:
                        AddDamageFactor(pair.Value / 10000f);
                        break;
                }
            }
            Debug.Log($"Reset Tower Attack {_damage} Increase {_damageIncrease}");
        }
        
        protected virtual void ResetCollectionInfo()
        {
            Dictionary<ATTRIBUTE_TYPE, int> dic = CollectionFunc.GetCollectionAttribute();
            foreach (var pair in dic)
            {
                switch (pair.Key)
                {
                    case ATTRIBUTE_TYPE.HP:
                        _maxHp += pair.Value;
                        break;
                    case ATTRIBUTE_TYPE.ATTACK:
                        _damage += pair.Value;
                        break;
                    case ATTRIBUTE_TYPE.DAMAGE_INCREASE:
                        AddDamageFactor(pair.Value / 10000f);
                        break;
                    case ATTRIBUTE_TYPE.HP_PERCENT:
                        // Percent values are in ten-thousandths: 500 adds 0.05 to the HP factor
                        // or, for DAMAGE_REDUCE, lowers _hitPercent from 1 to 0.95.
                        _hpIncrease += pair.Value / 10000f;
                        break;
                    case ATTRIBUTE_TYPE.DAMAGE_REDUCE:
                        _hitPercent -= pair.Value / 10000f;
                        break;
                    default:
                        // Any other attribute type is logged as an error and otherwise skipped.
                        Debug.LogError($"ResetCollectionInfo 未实现属性 {pair.Key}");
                        break;
                }
            }
        }

        protected virtual void ResetExtraInfo()
        {
            // Clears the skill parts of attack speed and damage; both reset paths reach this
            // method.
            _attackSpeedFactorSkill = 0f;
            _damageIncreaseSkill = 0f;
        }

        #endregion

        public void ApplyBuff(TowerBuffBase buff)
        {
            _buffManager.AddBuff(buff);
        }

        private void PlayUpgradeEffect()
        {
            EffectActor effectActor = new EffectActor("towerUpgradeEffectPrefab");
            effectActor.Parent = Actor.Transform;
            effectActor.Position = new Vector3(0f, 0.21f, 0f);
        }

        public EffectActor PlayMonsterMissileEffect()
        {
            EffectActor effectActor = new EffectActor("boss_jn_10001_0_pre");
            effectActor.Parent = Actor.Transform;
            effectActor.Position = new Vector3(0f, 0.831f, 0f);
            return effectActor;
        }

        public void AddDisturbEffect()
        {
            // Keeps at most one disturb visual on the tower; repeated calls reuse it.
            if (_disturbEffectActor == null)
            {
                _disturbEffectActor = new DisturbEffectActor();
                _disturbEffectActor.Parent = Actor.Transform;
                _disturbEffectActor.Position = Vector3.zero;
            }
        }

        public void RemoveDisturbEffect()
        {
            if (_disturbEffectActor != null)
            {
                _disturbEffectActor.Dispose();
                _disturbEffectActor = null;
            }
        }

        /// <summary>
        /// The Add and Remove methods change the same sums, so each removal must match an earlier
        /// add to restore the value.
        /// </summary>
        public void AddAttackSpeedFactor(float factor)
        {
            _attackSpeedFactor += factor;
        }

        public void RemoveAttackSpeedFactor(float factor)
        {
            _attackSpeedFactor -= factor;
        }

        public void AddDamageFactor(float factor)
        {
            _damageIncrease += factor;
        }

        public void RemoveDamageFactor(float factor)
        {
            _damageIncrease -= factor;
        }

        public virtual List<(int, int)> GetFeatureList()
        {
            return new List<(int, int)>();
        }

        public void SetUIVisible(bool isVisible)
        {
            // Turning UI on loads the bar, which LoadHpBar still skips while the tower is
            // building.
            _isUIVisible = isVisible;
        
            if (_isUIVisible)
            {
                LoadHpBar();
            }
            else
            {
                RemoveHpBar();
            }
        }
    }
}
