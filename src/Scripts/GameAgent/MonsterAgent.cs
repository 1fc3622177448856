/*
 * Models one enemy in battle. The constructor derives hp, speed, attack speed and damage from the
 * monster config and level data, scales them per wave in endless mode, and then builds the skill
 * manager that supplies the starting shield. When Inited runs with the actor, it sets up visuals,
 * and StartStateMachine creates the state machine that ToStun, ToKnockBack, BackToNormalState and
 * a lethal hit all dereference. A hit flows from TakeDamage to TakeDamageWithoutCollection, which
 * applies modifiers, type and skill rates, the shield and then ModifyHp. ModifyHp clamps hp and
 * refreshes the hp text, the boss bar and the damage-reduction effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniFramework.Machine;
using GameScripts.Enum;
using GameScripts.GameActor;
using GameScripts.GameBattle;
using GameScripts.GameFunc;

namespace GameScripts.GameAgent
{
public class MonsterAgent : BaseAgent
{
    private string _monsterGuid;
    private int    _monsterId;
    private int    _level;
    /// <summary>
    /// Current hp; the constructor scales it before copying it into _maxHp, so the scaled value
    /// becomes the cap.
    /// </summary>
    private int    _hp;
    /// <summary>
    /// Shield comes from the skill manager and absorbs damage before hp does; _maxShield is only
    /// the denominator for the boss bar.
    /// </summary>
    private int    _maxShield;
    private int    _shield;
    private int    _maxHp;
    private float  _speed;
    private float  _attackRange;
    private float  _attackSpeed;
    private int    _damage;
    private int    _waveIndex;
    
    /// <summary>
    /// Absolute Time.time at which stun ends; BackToNormalState compares against it.
    /// </summary>
    private float                  _stunEndTime;
    private float                  _knockBackDistance;
    private Vector3                _knockBackDirection;
    private StateMachine           _stateMachine;
    private BuildAgent             _targetAgent;
    private cfg.Monster            _monsterConfig;
    private MonsterActor           _monsterActor;
    private MonsterBuffManager     _buffManager;
    private MonsterSkillManager    _skillManager;
    private SlowEffectActor        _slowEffectActor;
    private FasterEffectActor      _fasterEffectActor;
    private DamageReductionEffectActor _damageReductionEffectActor;
    private BossShieldEffectActor      _bossShieldEffectActor;
    private BossHpUIActor              _hpActor;
    private MONSTER_TYPE               _monsterType;
    
    /// <summary>
    /// Stays within 0..1 because ModifyHp clamps hp to [0, _maxHp]; it drives the boss bar and the
    /// half-hp damage-reduction check.
    /// </summary>
    public float HpPercent     => (float)_hp       / _maxHp;
    /// <summary>
    /// A monster with no shield reports 0 so the bar draws none.
    /// </summary>
    public float ShieldPercent => _maxShield > 0 ? (float)_shield / _maxShield : 0f;
    public bool  IsDead        => _hp         <= 0;
    public int   MaxHp         => _maxHp;

    
    
    /// <summary>
    /// Config coefficients are ten-thousandths and speed is hundredths. For example, level Hp 1000
    /// with HpCoefficient 15000 gives 1500 hp, and Speed 250 gives 2.5.
    /// </summary>
    public MonsterAgent(int monsterId, int level,int waveIndex)
    {
        _monsterGuid = GameUtils.GenerateUniqueCode();
        _monsterId   = monsterId;
        _level       = level;
        _waveIndex   = waveIndex;
        
        _monsterConfig = GameBase.Locator.ConfigManager.GetMonster(_monsterId);
        _monsterType   = (MONSTER_TYPE)_monsterConfig.Type;
        
        cfg.MonsterData monsterData = GameBase.Locator.ConfigManager.GetMonsterData(_level);
        _hp          = (int)(monsterData.Hp   * (_monsterConfig.HpCoefficient        / 10000.0f));
        _speed       = _monsterConfig.Speed                                          / 100.0f;
        // Product of two ten-thousandth ratios: AttackSpeed 12000 and coefficient 5000 give 1.2 ×
        // 0.5 = 0.6.
        _attackSpeed = (monsterData.AttackSpeed / 10000.0f) * (_monsterConfig.AttackSpeedCoefficient / 10000.0f);
        
        _attackRange = 0.2f;
        // The int cast truncates, so a 99.9 result becomes 99.
        _damage      = (int)(monsterData.Attack * (_monsterConfig.AttackCoefficient / 10000.0f));
        
        _buffManager = new MonsterBuffManager();
        
        // Must run before _maxHp is captured so the wave bonus raises max hp too.
        EndlessModeModify();
        
        _maxHp = _hp;
        
        // Runs last: the skill manager receives this agent, and the shield slow adjusts
        // _speedFactor, which its initializer has already set to 1.
        InitSkill();
    }

    /// <summary>
    /// Additive multiplier starting at 1; AddSpeedFactor and RemoveSpeedFactor shift it by equal
    /// amounts.
    /// </summary>
    private float _speedFactor = 1.0f;
    
    /// <summary>
    /// Floored at 10% of base. Speed 2.5 with factor 0.7 gives 1.75, while factors 0.05 or -0.3
    /// both give 0.25.
    /// </summary>
    public float Speed => _speedFactor < 0.1f ? _speed * 0.1f : (_speed * _speedFactor);
    
    
    public float AttackRange => _attackRange;
    public float AttackSpeed => _attackSpeed;
    
    public float StunEndTime       => _stunEndTime;
    public float KnockBackDistance => _knockBackDistance;
    public Vector3 KnockBackDirection => _knockBackDirection;

    public BuildAgent TargetAgent
    {
        set => _targetAgent = value;
        get => _targetAgent;
    }

    public int Damage => _damage;

    public int WaveIndex
    {
        get => _waveIndex;
        set => _waveIndex = value;
    }
    public string MonsterGuid => _monsterGuid;

    /// <summary>
    /// Order: state logic, buffs, skill cooldowns, then the boss bar follows the new position.
    /// </summary>
    public void Update(float deltaTime)
    {
        _stateMachine?.Update();
        _buffManager?.UpdateBuffs();
        _skillManager.UpdateCoolDown();
        UpdateHpBarPosition();
    }

    /// <summary>
    /// Config Scale is ten-thousandths: 15000 gives a uniform scale of 1.5. Only bosses get the
    /// screen hp bar.
    /// </summary>
    protected override void Inited()
    {
        _monsterActor = Actor as MonsterActor;
        _monsterActor.MonsterId = _monsterId;
        _monsterActor.MonsterPrefabName = _monsterConfig.Img + "_prefab";
        _monsterActor.SetMonsterScale(Vector3.one * _monsterConfig.Scale / 10000);
        _monsterActor.SetHpText(_hp);

        if (_monsterType == MONSTER_TYPE.BOSS) LoadHpBar();
        
        InitBossShieldEffectActor();
    }

    /// <summary>
    /// No bonus on wave 1. On wave 5 with AttributeRate 1000, waveAdd is 4000, so hp × 1.4 rounded
    /// up; bosses scale damage the same way with BossDamageRate.
    /// </summary>
    private void EndlessModeModify()
    {
        if (GameBase.Locator.GameManager.IsEndlessMode == false) return;

        cfg.EndlessBase endlessBase = GameBase.Locator.ConfigManager.GetEndlessBase();
        int waveAdd = (_waveIndex - 1) * endlessBase.AttributeRate;
        _hp = Mathf.CeilToInt(_hp * (1.0f + waveAdd / 10000.0f));
        if (_monsterType == MONSTER_TYPE.BOSS)
        {
            int damageAdd = (_waveIndex - 1) * endlessBase.BossDamageRate;
            _damage = Mathf.CeilToInt(_damage * (1.0f + damageAdd / 10000.0f));
        }
    }
    
    
    
    /// <summary>
    /// The shield visual is parented to Actor.Transform, so it waits for the actor's load callback
    /// when the actor is not loaded yet.
    /// </summary>
    private void InitBossShieldEffectActor()
    {
        if (_skillManager.IsSkillShield == false) return;
        if (Actor.IsLoaded)
        {
            AddBossShieldEffectActor();
        }
        else
        {
            Actor.SetOnActorLoaded(() =>
            {
                AddBossShieldEffectActor();
            });
        }
    }
    
    
    
    protected override BaseActor GetActor()
    {
        return new MonsterActor();
    }
    
    /// <summary>
    /// Registers every monster state; Run in StartStateMachine picks walk as the first one.
    /// </summary>
    private void InitStateMachine()
    {
        _stateMachine = new StateMachine(this);
        _stateMachine.AddNode<MonsterFsm.FsmMonsterWalk>();
        _stateMachine.AddNode<MonsterFsm.FsmMonsterDead>();
        _stateMachine.AddNode<MonsterFsm.FsmMonsterAttack>();
        _stateMachine.AddNode<MonsterFsm.FsmMonsterStun>();
        _stateMachine.AddNode<MonsterFsm.FsmMonsterKnockBack>();
    }
    public void StartStateMachine()
    {
        // Flip is decided from the spawn position before any state runs.
        InitFlipY();
        InitStateMachine();
        _stateMachine.Run<MonsterFsm.FsmMonsterWalk>();
    }

    /// <summary>
    /// Resumes stun if stun time remains after another state ends; otherwise it returns to walking.
    /// </summary>
    public void BackToNormalState()
    {
        if (Time.time > _stunEndTime)
        {
            _stateMachine.ChangeState<MonsterFsm.FsmMonsterWalk>();
        }else
        {
            _stateMachine.ChangeState<MonsterFsm.FsmMonsterStun>();
        }
    }

    /// <summary>
    /// Only monster ids listed in CodeConfig.MonsterFlipIdDic flip, and only when spawned below y =
    /// 0.
    /// </summary>
    private void InitFlipY()
    {
        if (_monsterActor == null) return;
        if (CodeConfig.MonsterFlipIdDic.ContainsKey(_monsterId) == false) return;

        _monsterActor.IsFlipY = Position.y < 0;
    }

    /// <summary>
    /// Reads the shield once at creation; a shield skill also slows the monster by subtracting
    /// MonsterShieldSlowRate from the speed factor.
    /// </summary>
    private void InitSkill()
    {
        _skillManager = new MonsterSkillManager(this, _monsterConfig.SkillList);
        _shield       = _skillManager.GetShieldValue();
        _maxShield    = _shield;
        
        if (_skillManager.IsSkillShield)
        {
            AddSpeedFactor(-CodeConfig.MonsterShieldSlowRate);
        }
    }

    /// <summary>
    /// Returns 0 when no stage agent exists.
    /// </summary>
    public int GetCollectionExtraDamage()
    {
        return GameBase.Locator.BattleManager.BattleAgentStage?.GetCollectionExtraDamage(_monsterId) ?? 0;
    }
    

    /// <summary>
    /// 怪物受伤，塔的GUID用于特殊机制伤害处理
    /// </summary>
    /// <param name="towerGuid">攻击此怪物的塔GUID</param>
    public void TakeDamage(string towerGuid,int damageType,int damage)
    {
        // The collection bonus is added before every multiplier in the next method, so those
        // multipliers scale it too; endless mode skips it.
        if (IsDead) return;

        if (GameBase.Locator.GameManager.IsEndlessMode == false)
        {
            damage += GetCollectionExtraDamage();
        }
        
        
        TakeDamageWithoutCollection(towerGuid,damageType,damage);
    }
    
    /// <summary>
    /// With isToDead true, all modifiers are bypassed and the hit equals hp plus shield. The
    /// instant-kill roll is skipped then, because ToDead re-enters here and would otherwise roll
    /// again.
    /// </summary>
    public void TakeDamageWithoutCollection(string towerGuid, int damageType, int damage, bool isToDead = false)
    {
        if (IsDead) return;

        bool isCrit = false;

        if (GameBase.Locator.GameManager.IsEndlessMode == false)
        {
            // xx类怪物受到钢铁汉子第二/第3效果，有概率秒杀怪物
            bool isInstantKill = !isToDead && EquipFunc.GetMonsterOnTakeDamageIsInstantKill(towerGuid, (int)_monsterType);
            if (isInstantKill)
            {
                ToDead(towerGuid, damageType);
                return;
            }

            bool isStun = EquipFunc.GetMonsterOnTakeDamageIsStun(towerGuid, (int)_monsterType);
            if (isStun)
            {
                // Equipment-triggered stun always lasts 0.7 seconds.
                ToStun(0.7f);
            }


            // 钢铁汉子第13效果：怪物有概率受到更多伤害
            float increaseRate = EquipFunc.GetMonsterOnTakeDamageIncreaseRate(towerGuid);
            // Rate 0.2 turns 100 into 120.
            damage = Mathf.CeilToInt(damage * (1 + increaseRate));

            // 钢铁汉子17效果，额外伤害
            int extraDamage = EquipFunc.GetMonsterOnTakeDamageExtraDamageCurHp(towerGuid, _hp);
            damage         += extraDamage;


            // 钢铁汉子18效果，随机系数
            float coefficient = EquipFunc.GetMonsterOnTakeDamageRandomCoefficient(towerGuid);
            damage = Mathf.CeilToInt(damage * coefficient);
        }
        else
        {
            // In endless mode, a crit multiplies by the tower's CritDamage: 100 at 1.5 gives 150,
            // and isCrit changes only the displayed number.
            bool isHit = EndlessFunc.IsCrit(towerGuid);
            if (isHit)
            {
                isCrit = true;
                TowerAgent tower = GameBase.Locator.GameManager.BattleField.GetTowerAgent(towerGuid);
                damage = Mathf.CeilToInt(damage * tower.CritDamage);
            }
        }

        // 属性克制系数
        float damageTypeRate = GameBase.Locator.BattleManager.BattleAgent?.GetDamageTypeRate(damageType) ?? 0f;
        damage = Mathf.CeilToInt(damage * damageTypeRate);
        // 技能减伤
        float skillRate = _skillManager.GetSkillDamageReduction();
        // A reduction of 0.3 turns 100 into 70.
        damage = Mathf.CeilToInt(damage * (1 - skillRate));
        // 秒杀不受护盾和减伤影响
        if (isToDead)
        {
            damage = _hp + _shield;
        }

        // The shown and recorded numbers are taken before shield absorption.
        _monsterActor.ShowDamageValue(damage, isCrit);
        _monsterActor.OnTakeDamageAnimation();
        
        // 统计Tower伤害
        GameBase.Locator.BattleManager.BattleAgentStage?.DamageStatistics(towerGuid, damage);

        // 扣护盾
        if (_shield > 0)
        {
            if (_shield >= damage)
            {
                _shield -= damage;
                damage  =  0;
            }
            else
            {
                damage  -= _shield;
                _shield =  0;
            }

            // 护盾破碎

            if (_shield <= 0)
            {
                _skillManager.OnShieldBreak();
            }
        }

        // 扣血
        ModifyHp(-damage);
        // The IsDead guard at the top means this block runs once per monster.
        if (IsDead)
        {
            // 怪物死亡需要添加事件统计
            GameBase.Locator.BattleManager.BattleAgentStage?.KillMonsterAdd();
            GameBase.Locator.BattleManager.BattleAgentStage?.KillMonsterIdAdd(_monsterId);

            _stateMachine.ChangeState<MonsterFsm.FsmMonsterDead>();

            CheckRandomDropReward();
            RemoveSlowEffect();
            RemoveFasterEffect();
        }
    }

    public void RecoverHp(int value)
    {
        ModifyHp(value);
    }

    /// <summary>
    /// Clamps to [0, _maxHp], so overheal and overkill are discarded, then refreshes every hp
    /// display and the reduction effect.
    /// </summary>
    private void ModifyHp(int value)
    {
        _hp += value;
        if (_hp > _maxHp)
        {
            _hp = _maxHp;
        }

        if( _hp<0 )
        {
            _hp = 0;
        }

        if (_monsterActor!=null)
        {
            _monsterActor.SetHpText(_hp);
        }

        UpdateHpBarValue();
        UpdateDamageReductionEffect();
    }

    /// <summary>
    /// bossHpPercent is ten-thousandths: 2000 on 10000 max hp deals 2000 through TakeDamage. The
    /// following stun is ignored if that hit killed the boss.
    /// </summary>
    public void OnCoreSkillKillAll( int bossHpPercent,int stunTime)
    {
        if (_monsterType == MONSTER_TYPE.BOSS) // boss不受致死影响
        {
            TakeDamage("0", (int)DAMAGE_TYPE.Physical, Convert.ToInt32(_maxHp * (bossHpPercent / 10000.0f)));
            ToStun(stunTime);
        }
        else
        {
            ToDead();
        }
    }
    
    public void ToDead(string towerGuid,int damageType)
    {
        _monsterActor.OnTakeDamageAnimation();
        // The _hp argument is replaced by hp + shield inside, since isToDead is true.
        TakeDamageWithoutCollection(towerGuid,damageType,_hp,true);
    }

    /// <summary>
    /// Uses tower guid "0" and physical damage for kills that have no source tower.
    /// </summary>
    public void ToDead()
    {
        ToDead("0", (int)DAMAGE_TYPE.Physical);
    }

    /// <summary>
    /// Overwrites any running stun with now + stunTime, even if that is shorter; dead or
    /// stun-resistant monsters ignore it.
    /// </summary>
    public void ToStun(float stunTime)
    {
        if (IsDead) return;
        if(_skillManager.IsResistStun) return;
        
        _stunEndTime = Time.time + stunTime;
        
        _stateMachine.ChangeState<MonsterFsm.FsmMonsterStun>();
    }

    public void ToKnockBack(Vector3 direction, float distance)
    {
        if(IsDead) return;
        if(_skillManager.IsResistKnock) return;
        // Normalized so distance alone sets how far the monster travels.
        _knockBackDirection = direction.normalized;
        _knockBackDistance  = distance;
        
        _stateMachine.ChangeState<MonsterFsm.FsmMonsterKnockBack>();
    }

    public void ApplyBuff(GameBattle.MonsterBuff.MonsterBuffBase buff)
    {
        // Slow buffs are dropped for slow-resistant monsters; every other buff is added.
        if(_skillManager.IsResistSlow && buff.ID == (int)MONSTER_BUFF.SlowingBuff)return;
        _buffManager.AddBuff(buff);
    }

    public void AddSpeedFactor(float factor)
    {
        _speedFactor += factor;
    }

    public void RemoveSpeedFactor(float factor)
    {
        _speedFactor -= factor;
    }
    
    /// <summary>
    /// Disposes hit effects, every lazily created effect actor and the boss bar.
    /// </summary>
    public override void OnUnload()
    {
        base.OnUnload();

        foreach (var item in _effectActorList)
        {
            item.Dispose();
        }
        _effectActorList.Clear();
        RemoveSlowEffect();
        RemoveFasterEffect();
        RemoveDamageReductionEffect();
        RemoveBossShieldEffectActor();
        RemoveHpBar();
    }


    /// <summary>
    /// Hit effects are kept only so OnUnload can dispose them.
    /// </summary>
    private List<EffectActor> _effectActorList = new List<EffectActor>();
    public void PlayHitEffect(string effectName)
    {
        // Skips spawning when the actor's ActorObject check is false.
        if (_actor.ActorObject == false) return;
        
        EffectActor effect = new EffectActor(effectName);
        effect.Parent = Actor.Transform;
        _effectActorList.Add(effect);
    }

    public void PlayAnimation(string state)
    {
        if(_monsterActor==null)return;
        _monsterActor.PlayAnimation(state);
    }

    /// <summary>
    /// Idempotent: a second call while the effect exists does nothing, and Remove disposes and
    /// clears it.
    /// </summary>
    public void AddFasterEffect()
    {
        if (_fasterEffectActor == null)
        {
            _fasterEffectActor = new FasterEffectActor();
            _fasterEffectActor.Parent = Actor.Transform;
            _fasterEffectActor.Position    = Vector3.zero;
        }
    }

    public void RemoveFasterEffect()
    {
        if (_fasterEffectActor != null)
        {
            _fasterEffectActor.Dispose();
            _fasterEffectActor = null;
        }
    }

    public void AddSlowEffect()
    {
        if (_slowEffectActor == null)
        {
            _slowEffectActor    = new SlowEffectActor();
            _slowEffectActor.Parent = Actor.Transform;
            _slowEffectActor.Position   = Vector3.zero;
        }
    }

    public void RemoveSlowEffect()
    {
        if (_slowEffectActor != null)
        {
            _slowEffectActor.Dispose();
            _slowEffectActor = null;
        }
    }

    /// <summary>
    /// Heals a share of missing hp, rounded up: max 1000, hp 400 and percent 0.25 heal 150.
    /// </summary>
    public void RecoverLosePercentHp(float percent)
    {
        int lostHp = _maxHp - _hp;
        int recoverHp = Mathf.CeilToInt(percent * lostHp);
        RecoverHp(recoverHp);
    }
    
    
    /// <summary>
    /// Shows the reduction visual while hp is below half; it runs after every hp change.
    /// </summary>
    private void UpdateDamageReductionEffect()
    {
        if (_skillManager.IsDamageReduction == false) return;

        if (HpPercent < 0.5f)
        {
            AddDamageReductionEffect();
        }
        else
        {
            RemoveDamageReductionEffect();
        }
    }
    
    private void AddDamageReductionEffect()
    {
        if (_damageReductionEffectActor == null)
        {
            _damageReductionEffectActor        = new DamageReductionEffectActor();
            _damageReductionEffectActor.Parent = Actor.Transform;
            _damageReductionEffectActor.Position   = Vector3.zero;
        }
    }

    private void RemoveDamageReductionEffect()
    {
        if (_damageReductionEffectActor != null)
        {
            _damageReductionEffectActor.Dispose();
            _damageReductionEffectActor = null;
        }
    }

    private void AddBossShieldEffectActor()
    {
        if (_bossShieldEffectActor == null)
        {
            _bossShieldEffectActor        = new BossShieldEffectActor();
            _bossShieldEffectActor.Parent = Actor.Transform;
            _bossShieldEffectActor.Position   = Vector3.zero;
        }
    }
    
    public void RemoveBossShieldEffectActor()
    {
        if (_bossShieldEffectActor != null)
        {
            _bossShieldEffectActor.Dispose();
            _bossShieldEffectActor = null;
        }
    }

    private void LoadHpBar()
    {
        _hpActor = new BossHpUIActor();
        UpdateHpBarValue();
        UpdateHpBarPosition();
    }

    private void UpdateHpBarValue()
    {
        if (_hpActor == null) return;
        _hpActor.SetShowProgress(ShieldPercent, HpPercent);
    }

    private void UpdateHpBarPosition()
    {
        if (_hpActor == null) return;

        // Places the bar 40 units above the monster's screen point each Update.
        Vector3 uiPosition = GameUtils.WorldToScreenPoint(GameBase.Locator.UIManager.BattleUICanvasRect, Position) + new Vector3(0, 40, 0);
        _hpActor.Position = uiPosition;
    }

    private void RemoveHpBar()
    {
        if (_hpActor == null) return;
        _hpActor.Dispose();
        _hpActor = null;
    }
    
    private void CheckRandomDropReward()
    {
        // No drops in endless mode. DropRate is ten-thousandths: Next(1, 10001) yields 1..10000,
        // so 2500 is a 25% chance.
        if (GameBase.Locator.GameManager.IsEndlessMode) return;
        
        System.Random random   = CommonFunc.SharedRandom;
        int    dropRate = _monsterConfig.DropRate;
        if (random.Next(1, 10001) > dropRate) return;
        
        // Picks one item, spawns it at the monster's position and records it on the stage.
        List<cfg.TypeItemValue> items = CommonFunc.GetRandomItems(_monsterConfig.DropItemList, 1);
        if (items.Count < 1) return;
        
        cfg.TypeItemValue item    = items[0];
        DropItemAgent     agent = new DropItemAgent(item.Type,item.ItemId);
        agent.CreateActor();
        agent.Position = Position;
        GameBase.Locator.BattleManager.BattleAgentStage?.AddDropItem(item);
    }
}

}
