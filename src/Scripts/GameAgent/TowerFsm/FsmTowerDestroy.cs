/*
 * Handles a destroyed tower: the state removes its HP bar and hides it by zero scale. It then
 * either removes the tower through the data manager in endless mode or sends the destroy-tower
 * event otherwise. It has no transitions of its own.
 */
using GameBase;
using GameScripts.EventDefines;
using UniFramework.Machine;

namespace GameScripts.GameAgent.TowerFsm
{
    public class FsmTowerDestroy : IStateNode
    {
        private TowerAgent _owner;
        private StateMachine _machine;
        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as TowerAgent;
        }

        void IStateNode.OnEnter()
        {
            _owner.RemoveHpBar();
            _owner.Hide();
            
            if (Locator.GameManager.IsEndlessMode)
            {
                Locator.DataManager.EndlessRemoveTowerOperation(_owner.TowerGuid);
                return;
            }
            
            GameEventDefine.DestroyTowerEvent.SendEventMessage(_owner.TowerGuid);
        }

        void IStateNode.OnUpdate()
        {
        }

        void IStateNode.OnExit()
        {
        }
    }
}
