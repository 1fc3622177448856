/*
 * Drives a monster's attack state, hitting the target building at a fixed rate and going back to
 * walking once the target is gone or dead. OnCreate works out the hit interval once from the
 * owner's attack speed; OnEnter picks up the owner's current target, and OnUpdate applies the
 * owner's damage whenever at least one interval has passed since the last hit.
 */
using GameBase;
using UniFramework.Machine;
using UnityEngine;

namespace GameScripts.GameAgent.MonsterFsm
{
    public class FsmMonsterAttack : IStateNode
    {
        private MonsterAgent _owner;
        private StateMachine _machine;

        private BuildAgent _targetAgent;
        
        private float _attackSpeed;
        private float _attackInterval;
        /// <summary>
        /// Holds the Time.time of the last hit; zero right after OnEnter.
        /// </summary>
        private float _lastAttackTime;

        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as MonsterAgent;
            _attackSpeed = _owner.AttackSpeed;
            // Seconds between hits, e.g. an AttackSpeed of 2 gives 0.5. It is read only here, so
            // later changes to the owner's speed do not reach this state.
            _attackInterval = 1f / _attackSpeed;
            Debug.Log("Monster Attack Speed " + _attackInterval + "  " + _attackSpeed);
        }

        void IStateNode.OnEnter()
        {
            _targetAgent = _owner.TargetAgent;
            // With zero here, the first OnUpdate hits at once whenever Time.time has passed one
            // interval.
            _lastAttackTime = 0;
        }

        void IStateNode.OnUpdate()
        {
            if (_targetAgent == null || _targetAgent.IsDead)
            {
                _machine.ChangeState<FsmMonsterWalk>();
                return;
            }
            
            if (Time.time - _lastAttackTime >= _attackInterval)
            {
                _targetAgent.TakeDamage(_owner.Damage);
                _lastAttackTime = Time.time;
            }
        }

        void IStateNode.OnExit()
        {
        }
    }
}
