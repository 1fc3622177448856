/*
 * Runs a laser tower's firing phase: on entry it applies the attack's side effects once, spawns a
 * laser at the current target and sets an end time from the tower's duration. The state switches
 * to the laser cooldown when that time passes or the target is gone or dead. On exit the laser is
 * told to cool down.
 */
using GameBase;
using UniFramework.Machine;
using UnityEngine;

namespace GameScripts.GameAgent.TowerFsm
{
    public class FsmTowerLaserAttack : IStateNode
    {
        private TowerAgent _owner;
        private StateMachine _machine;

        private MonsterAgent _targetAgent;
        private float _endTime;

        private LaserAgent _laserAgent;
        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as TowerAgent;
        }

        void IStateNode.OnEnter()
        {
            _targetAgent = _owner.TargetMonster;
            _owner.AttackLogicEffect();
            _owner.PlayAttackEffect();
            _owner.PlayAttackSound();
            _laserAgent = Locator.BattleManager.BattleAgent?.CreateLaser(_owner.TowerGuid, _targetAgent);
            // The owner must be a Tower5Agent here, because GetDuration is called on the cast
            // result.
            Tower5Agent tower5Agent = _owner as Tower5Agent;
            // Example: entering at 12.0 with a 3 second duration ends the beam at 15.0.
            _endTime = Time.time + tower5Agent.GetDuration();
        }

        void IStateNode.OnUpdate()
        {
            if (Time.time >= _endTime)
            {
                _machine.ChangeState<FsmTowerLaserCoolDown>();
                return;
            }

            if (_targetAgent == null || _targetAgent.IsDead)
            {
                _machine.ChangeState<FsmTowerLaserCoolDown>();
            }
        }

        void IStateNode.OnExit()
        {
            if (_laserAgent != null)
            {
                _laserAgent.CoolingDown();
            }
        }
    }
}
