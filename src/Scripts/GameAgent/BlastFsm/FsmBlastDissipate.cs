/*
 * Final state of a blast. On entering, it asks the current battle agent to remove the blast, and
 * does nothing if no battle agent exists. Update and exit are empty.
 */
using UniFramework.Machine;
using UnityEngine;

namespace GameScripts.GameAgent.BlastFsm
{
    public class FsmBlastDissipate : IStateNode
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
            GameBase.Locator.BattleManager.BattleAgent?.RemoveBlast(_owner);
        }

        void IStateNode.OnUpdate()
        {
        }

        void IStateNode.OnExit()
        {
        }
    }
}
