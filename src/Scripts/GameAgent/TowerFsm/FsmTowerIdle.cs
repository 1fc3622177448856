/*
 * Acts as the tower's target search state: each frame, when a battle agent exists, it asks for
 * this tower's targets. When any are found, it stores the list and its first monster on the tower
 * and calls ExecAttack, which leaves idle by default but can be changed by tower subclasses.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts.GameAgent.MonsterFsm;
using UniFramework.Machine;

namespace GameScripts.GameAgent.TowerFsm
{
    public class FsmTowerIdle : IStateNode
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
        }

        void IStateNode.OnUpdate()
        {
            var battleAgent = Locator.BattleManager.BattleAgent;
            if (battleAgent != null)
            {
                List<MonsterAgent> monsterAgents = battleAgent.FindTowerTarget(_owner.TowerGuid);
                if (monsterAgents != null && monsterAgents.Count > 0)
                {
                    _owner.TargetMonsterList = monsterAgents;
                    // The first entry of the returned list becomes the main target.
                    _owner.TargetMonster = monsterAgents[0];
                    _owner.ExecAttack();
                }
            }
        }

        void IStateNode.OnExit()
        {
        }
    }
}
