/*
 * Impact state for the first bullet kind. On entering, it applies the bullet's damage to its
 * target, plays the named hit effect on that target and then calls the owner's Rebound. The
 * per-frame update does nothing.
 */
using UniFramework.Machine;

namespace GameScripts.GameAgent.BulletFsm
{
    public class FsmBullet1Hit : IStateNode
    {
        private Bullet1Agent _owner;
        private StateMachine _machine;

        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as Bullet1Agent;
        }

        void IStateNode.OnEnter()
        {
            _owner.TargetAgent.TakeDamage(_owner.TowerGuid, _owner.DamageType, _owner.Damage);

            _owner.TargetAgent.PlayHitEffect("HitEffect1");
            
            _owner.Rebound();
        }

        void IStateNode.OnUpdate()
        {
        }

        void IStateNode.OnExit()
        {
        }
    }
}
