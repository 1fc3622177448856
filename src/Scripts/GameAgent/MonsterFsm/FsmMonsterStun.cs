/*
 * Holds a monster in place while it is stunned. Each update reads StunEndTime from the monster, so
 * changing that time lengthens or shortens the stun. Once the time is reached, the monster goes
 * back to its normal state.
 */
using UniFramework.Machine;
using UnityEngine;

namespace GameScripts.GameAgent.MonsterFsm
{
    public class FsmMonsterStun : IStateNode
    {
        private MonsterAgent _owner;
        private StateMachine _machine;

        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as MonsterAgent;
        }

        public void OnEnter()
        {
        }

        public void OnUpdate()
        {
            if (Time.time >= _owner.StunEndTime)
            {
                _owner.BackToNormalState();
            }
        }

        public void OnExit()
        {
        }
    }
}
