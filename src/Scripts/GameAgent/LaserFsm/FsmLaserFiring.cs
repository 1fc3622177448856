/*
 * Keeps a laser attached to its target and deals damage that ramps up over time. Each update
 * redraws the link and adds the frame time to an interval timer and a total timer. When the
 * interval timer reaches one second, it deals damage scaled by the total time, plays a hit effect
 * and, if the tower has a slow rate, applies a slow. Losing the target, or the target dying,
 * switches to cooldown.
 */
using UniFramework.Machine;
using UnityEngine;
using GameScripts.GameBattle.MonsterBuff;

namespace GameScripts.GameAgent.LaserFsm
{
    public class FsmLaserFiring : IStateNode
    {
        private LaserAgent _owner;
        private StateMachine _machine;

        //普通伤害间隔(激光炮的伤害间隔不使用LaserAgent.AttackInterval作为间隔)
        private float _damageInterval = 1f;
        //持续时间（秒）
        private float _damageTimer;
        //总持续时间（秒）
        private float _damageTotalTimer;
        //伤害额外增加值
        private float _extraDamageRate = 1f;

        //激光禁锢，减速值
        private float _slowRate;

        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as LaserAgent;
        }

        public void OnEnter()
        {
            InitSlowBuffData();
            // Starting the timer just short of one interval makes the first hit land
            // LaserTowerPreTime seconds after entry instead of a full second.
            _damageTimer = _damageInterval - CodeConfig.LaserTowerPreTime;//瞄准后的延迟
        }

        public void OnUpdate()
        {
            if (_owner.TargetAgent == null || _owner.TargetAgent.IsDead)
            {
                _machine.ChangeState<FsmLaserCoolingDown>();
                return;
            }
            
            _owner.LinkTower2Monster();
            
            _damageTimer += Time.deltaTime;
            _damageTotalTimer += Time.deltaTime;
            //计算伤害增加比率（每秒伤害增加 20%）
            int timerInt = Mathf.FloorToInt(_damageTotalTimer / 1f);
            // For example, a Damage of 7 after 1.2 s gives a rate of 1.2 and a hit of
            // CeilToInt(8.4) = 9.
            _extraDamageRate = 1 + timerInt * 0.2f;
            if (_damageTimer < _damageInterval) return;
            _damageTimer = 0f;
            _owner.TargetAgent?.TakeDamage(_owner.TowerGuid, _owner.DamageType,Mathf.CeilToInt(_owner.Damage * _extraDamageRate));
            _owner.TargetAgent?.PlayHitEffect("HitEffect5");
            if (_slowRate > 0)
                _owner.TargetAgent?.ApplyBuff(new MonsterSlowingBuff(_owner.TowerGuid, _owner.TargetAgent, _slowRate, 1));
        }
        
        // 初始化 减速 Buff 数据
        private void InitSlowBuffData()
        {
            // The slow rate is read once per entry from the tower that owns this laser. A rate of
            // zero or less leaves _slowRate at whatever value it already held.
            TowerAgent towerAgent = GameBase.Locator.GameManager.BattleField.TowerAgentDic[_owner.TowerGuid];
            if (towerAgent != null)
            {
                Tower5Agent tower5Agent = towerAgent as Tower5Agent;
                if (tower5Agent.GetSlowRate() > 0)
                {
                    _slowRate = tower5Agent.GetSlowRate();
                }
            }
        }

        public void OnExit()
        {
        }
    }
}
