/*
 * Plays a monster's death animation, then removes the monster from the battle agent after a short
 * delay. OnEnter starts a timer and sets a pending flag, OnUpdate adds frame time until 0.5
 * seconds have passed and then removes the monster exactly once, and OnExit clears the flag so
 * that leaving early cancels the removal.
 */
using GameBase;
using UniFramework.Machine;
using UnityEngine;

namespace GameScripts.GameAgent.MonsterFsm
{
    public class FsmMonsterDead : IStateNode
    {
        private MonsterAgent _owner;
        private StateMachine _machine;

        private float _delay = 0.5f;
        private float _elapsedTime;
        /// <summary>
        /// True while removal is pending; cleared before the removal call so it runs only once per
        /// entry.
        /// </summary>
        private bool _isRemoving;

        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as MonsterAgent;
        }

        void IStateNode.OnEnter()
        {
            _owner.PlayAnimation("dead");
            _elapsedTime = 0;
            _isRemoving = true;
        }

        void IStateNode.OnUpdate()
        {
            if (_isRemoving)
            {
                _elapsedTime += UnityEngine.Time.deltaTime;
                if (_elapsedTime >= _delay)
                {
                    _isRemoving = false;
                    Locator.BattleManager.BattleAgent?.RemoveMonster(_owner);
                }
            }
        }

        void IStateNode.OnExit()
        {
            _isRemoving = false;
        }
    }
}
