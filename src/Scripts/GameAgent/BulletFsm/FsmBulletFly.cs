/*
 * Homing movement for a bullet. Each update while flying, it steps toward the current
 * TargetPosition without overshooting and turns the bullet to match. Once the bullet is within 0.1
 * units, it asks the owner to switch to the hit state.
 */
using UniFramework.Machine;
using UnityEngine;

namespace GameScripts.GameAgent.BulletFsm
{
    public class FsmBulletFly : IStateNode
    {
        private BulletAgent _owner;
        private StateMachine _machine;
        private float _speed;

        private bool _isFlying; //飞行状态

        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as BulletAgent;
            _speed = _owner.Speed;
        }

        void IStateNode.OnEnter()
        {
            _isFlying = true;
        }

        void IStateNode.OnUpdate()
        {
            if (_isFlying)
            {
                Fly();
            }
        }

        void IStateNode.OnExit()
        {
            _isFlying = false;
        }

        private void Fly()
        {
            Vector3 direction = _owner.TargetPosition - _owner.Position;
            float distance = direction.magnitude;

            //检查是否已到达目标
            if (distance < 0.1f)
            {
                _owner.ChangeHitState(); // 到达目标，切换到击中状态
                return;
            }

            // Clamping the step to the remaining distance prevents passing the target. At speed 10
            // and a 0.02 s frame the step is 0.2, but with 0.15 left the bullet moves only 0.15
            // and triggers the hit on the next frame.
            Vector3 moveVector = direction.normalized * Mathf.Min(_speed * Time.deltaTime, distance);
            _owner.Position += moveVector;

            _owner.UpdateDirection();
        }
    }
}
