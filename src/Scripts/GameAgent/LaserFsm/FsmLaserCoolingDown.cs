/*
 * End state of a laser. Entering it removes the laser through the battle agent, if one exists.
 * Update and exit do nothing.
 */
using UniFramework.Machine;

namespace GameScripts.GameAgent.LaserFsm
{
    public class FsmLaserCoolingDown : IStateNode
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
            GameBase.Locator.BattleManager.BattleAgent?.RemoveLaser(_owner);
        }

        public void OnUpdate()
        {
            
        }

        public void OnExit()
        {
            
        }
    }
}
