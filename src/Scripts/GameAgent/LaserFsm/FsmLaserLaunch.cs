/*
 * Entry state of a laser. It links the tower to the monster once and then switches straight to the
 * firing state, which relinks every frame.
 */
using UniFramework.Machine;

namespace GameScripts.GameAgent.LaserFsm
{
    public class FsmLaserLaunch : IStateNode
    {
        private LaserAgent _owner;
        private StateMachine _machine;

        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as LaserAgent;
        }

        public void OnEnter()
        {
            _owner.LinkTower2Monster();
            _machine.ChangeState<FsmLaserFiring>();
        }

        public void OnUpdate()
        {
        }

        public void OnExit()
        {
        }
    }
}
