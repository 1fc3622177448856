/*
 * Entry state of a lightning strike. OnEnter calls the owner's Link and then switches at once to
 * the firing state, where the damage is applied.
 */
using UniFramework.Machine;

namespace GameScripts.GameAgent.LightningFsm
{
    public class FsmLightningLaunch : IStateNode
    {
        private LightningAgent _owner;
        private StateMachine _machine;

        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as LightningAgent;
        }

        public void OnEnter()
        {
            _owner.Link();
            _machine.ChangeState<FsmLightningFiring>();
        }

        public void OnUpdate()
        {
            
        }

        public void OnExit()
        {
        }
    }
}
