/*
 * Entry state of a blast. Its only work is that OnEnter changes the machine to the fly state at
 * once, so a blast starts flying on the frame it launches.
 */
using UniFramework.Machine;

namespace GameScripts.GameAgent.BlastFsm
{
    public class FsmBlastLaunch : IStateNode
    {
        private BlastAgent _owner;
        private StateMachine _machine;

        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as BlastAgent;
        }

        void IStateNode.OnEnter()
        {
            _machine.ChangeState<FsmBlastFly>();
        }

        void IStateNode.OnUpdate()
        {
        }

        void IStateNode.OnExit()
        {
        }
    }
}
