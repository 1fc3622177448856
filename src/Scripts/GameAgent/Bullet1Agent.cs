/*
 * A bullet that bounces between monsters. Its bounce count comes from the Tower1Agent at
 * construction. When it hits, the hit state is expected to call Rebound. Rebound either picks a
 * new monster not hit before and sends the machine back to the fly state, or removes the bullet
 * through the battle agent. The guid list keeps growing across bounces, so the same monster is
 * never chosen twice.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts.GameActor;
using GameScripts.GameAgent.BulletFsm;
using UnityEngine;
using UniFramework.Machine;

namespace GameScripts.GameAgent
{
    public class Bullet1Agent : BulletAgent
    {

        public int ReboundTime
        {
            get => _reboundTime;
            set => _reboundTime = value;
        }
        private int _reboundTime;
        

        private List<string> _monsterGuidList = new List<string>();

        /// <summary>
        /// The base constructor runs first and copies damage. Speed 10 replaces the base value of
        /// 0. If the tower is not a Tower1Agent, ReboundTime stays 0 and the bullet never bounces.
        /// </summary>
        public Bullet1Agent(string towerGuid) : base(towerGuid)
        {
            _speed = 10f;

            Tower1Agent tower1Agent = GameBase.Locator.GameManager.BattleField.TowerAgentDic[towerGuid] as Tower1Agent;
            if (tower1Agent != null)
            {
                this.ReboundTime = tower1Agent.GetReboundTime();
            }
        }

        protected override void InitStateMachine()
        {
            _stateMachine = new StateMachine(this);
            _stateMachine.AddNode<FsmBulletLaunch>();
            _stateMachine.AddNode<FsmBulletFly>();
            _stateMachine.AddNode<FsmBullet1Hit>();
        }

        #region 打击效果，主要是反弹功能，所以在Agent这里自己处理
        /// <summary>
        /// Uses FsmBullet1Hit in place of the base hit state. It must match the node added in
        /// InitStateMachine.
        /// </summary>
        public override void ChangeHitState()
        {
            _stateMachine.ChangeState<FsmBullet1Hit>();

        }
        /// <summary>
        /// 反弹
        /// </summary>
        public void Rebound()
        {
            //自己打过的目标再打会死循环，导致卡死，所以打过过就不打了
            _monsterGuidList.Add(TargetAgent.MonsterGuid);
            //反弹判断
            if (ReboundTime > 0)
            {
                // The count is spent before the search, so a failed search still uses one bounce,
                // though the bullet is then removed anyway.
                ReboundTime--;
                // Searches within 4 units of the current target's position and skips every guid
                // already listed. With ReboundTime 2, the bullet hits A, then B, then C, and is
                // removed after C.
                MonsterAgent nextMonsterAgent = GameBase.Locator.BattleManager.BattleAgent?.FindMonsterByRebound(TargetPosition, _monsterGuidList, 4f);
                
                if (nextMonsterAgent != null)
                {
                    //直接打击到下个目标
                    SetTargetAgent(nextMonsterAgent);
                    // Flying again toward the new target replaces removal, so the early return is
                    // needed.
                    _stateMachine.ChangeState<FsmBulletFly>();
                    return;
                }
            }
            //直接消亡
            GameBase.Locator.BattleManager.BattleAgent?.RemoveBullet(this);
        }
        #endregion
    }
}
