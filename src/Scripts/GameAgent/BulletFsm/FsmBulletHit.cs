/*
 * Impact for the default bullet. On entering, it damages the owner's target once and then removes
 * the bullet through the battle agent; only the removal is skipped when no battle agent exists.
 */
using UniFramework.Machine;

namespace GameScripts.GameAgent.BulletFsm
{
    public class FsmBulletHit : IStateNode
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
            _owner.TargetAgent.TakeDamage(_owner.TowerGuid, _owner.DamageType,_owner.Damage);
            GameBase.Locator.BattleManager.BattleAgent?.RemoveBullet(_owner);
        }

        void IStateNode.OnUpdate()
        {
        }

        void IStateNode.OnExit()
        {
        }
    }
}
