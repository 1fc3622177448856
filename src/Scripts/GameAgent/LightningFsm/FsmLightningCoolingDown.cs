/*
 * End state of a lightning strike. On entering, it removes the owner through the battle agent's
 * RemoveLaser, if a battle agent exists. Update and exit are empty.
 */
using UniFramework.Machine;

namespace GameScripts.GameAgent.LightningFsm
{
    public class FsmLightningCoolingDown : IStateNode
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
