/*
 * Launch step for bullets. It moves the spawn point forward by BulletLength toward the target,
 * aligns the bullet and then hands over to the fly state.
 */
using UniFramework.Machine;
using UnityEngine;

namespace GameScripts.GameAgent.BulletFsm
{
    public class FsmBulletLaunch : IStateNode
    {
        private BulletAgent _owner;
        private StateMachine _machine;

        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as BulletAgent;
        }

        void IStateNode.OnEnter()
        {
            //增加子弹发射的前置距离
            Vector3 direction = _owner.TargetPosition - _owner.Position;
            // If the bullet already sits on its target, the normalized direction is zero and no
            // offset is added.
            _owner.Position += direction.normalized * _owner.BulletLength;
            _owner.UpdateDirection();
            
            _machine.ChangeState<FsmBulletFly>();
        }

        void IStateNode.OnUpdate()
        {
        }

        void IStateNode.OnExit()
        {
        }
    }
}
