/*
 * Lightning hits instantly. Entering deals the owner's damage to its target once and plays a hit
 * effect, and after that the state only waits. Each update compares Time.time with an end time set
 * 0.3 seconds after entry and moves to cooldown once that time has passed.
 */
using UniFramework.Machine;
using UnityEngine;

namespace GameScripts.GameAgent.LightningFsm
{
    public class FsmLightningFiring : IStateNode
    {
        private float _duration = 0.3f;
        private LightningAgent _owner;
        private StateMachine _machine;
        private float _endTime;

        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as LightningAgent;
        }

        public void OnEnter()
        {
            _owner.TargetAgent?.TakeDamage(_owner.TowerGuid, _owner.DamageType, _owner.Damage);
            _owner.TargetAgent?.PlayHitEffect("HitEffect6");
            _endTime = Time.time + _duration;
        }

        public void OnUpdate()
        {
            if (Time.time > _endTime)
            {
                _machine.ChangeState<FsmLightningCoolingDown>();
            }
        }

        public void OnExit()
        {
        }
    }
}
