/*
 * Waits out a laser tower's cooldown for one attack interval after firing, then returns the tower
 * to idle to look for targets again. The interval is read from the owner when the node is created,
 * replacing the 0.5 second default.
 */
using UniFramework.Machine;

namespace GameScripts.GameAgent.TowerFsm
{
    public class FsmTowerLaserCoolDown : IStateNode
    {
        private StateMachine _machine;
        private TowerAgent _owner;
        private float _coolDownTime = 0.5f;
        private float _endTime;
        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as TowerAgent;
            _coolDownTime = _owner.AttackInterval;
        }

        void IStateNode.OnEnter()
        {
            // Example: an interval of 2 seconds entered at 20.0 returns to idle at 22.0 or later.
            _endTime = _coolDownTime + UnityEngine.Time.time;
        }

        void IStateNode.OnUpdate()
        {
            if (UnityEngine.Time.time >= _endTime)
            {
                _machine.ChangeState<FsmTowerIdle>();
            }
        }

        void IStateNode.OnExit()
        {
        }
    }
}
