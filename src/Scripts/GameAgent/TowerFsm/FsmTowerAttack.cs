/*
 * Runs a tower's normal attack state: each frame it drops back to idle when the tower asks for a
 * new target, otherwise it calls the tower's Attack once the attack interval has passed since the
 * last attack. The last attack time lives on the tower, so the cooldown carries across leaving and
 * re-entering this state, and the interval is read every frame so speed buffs apply at once.
 */
using GameBase;
using GameScripts.Enum;
using GameScripts.GameActor;
using GameScripts.GameAgent;
using GameScripts.EventDefines;
using UniFramework.Machine;
using UnityEngine;

namespace GameScripts.GameAgent.TowerFsm
{
    public class FsmTowerAttack : IStateNode
    {
        private TowerAgent _owner;
        private StateMachine _machine;

        private MonsterAgent _targetAgent;
        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as TowerAgent;
        }

        void IStateNode.OnEnter()
        {
            _targetAgent = _owner.TargetMonster;
        }

        void IStateNode.OnUpdate()
        {
            if (_owner.GetIsChangeTarget())
            {
                _machine.ChangeState<FsmTowerIdle>();
                return;
            }
                    
            // Example: AttackSpeed 2 gives a 0.5 second interval, so an attack at 10.0 allows the
            // next one at 10.5.
            if (Time.time - _owner.LastAttackTime >= _owner.AttackInterval)
            {
                Debug.Log("Attack Speed = " + _owner.AttackSpeed);
                _owner.Attack();
                _owner.LastAttackTime = Time.time;
            }
        }

        void IStateNode.OnExit()
        {
        }
    }
}
