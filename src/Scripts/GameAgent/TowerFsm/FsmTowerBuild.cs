/*
 * Shows a tower being built: after an optional delay, a progress bar and the tower's opacity rise
 * from 0 to 1 over two seconds, then the state announces completion and moves to idle. OnEnter
 * creates the progress bar at the tower's screen position and makes the tower fully transparent;
 * OnExit disposes the bar and forces the HP bar to load.
 */
using GameBase;
using GameScripts.Enum;
using GameScripts.EventDefines;
using GameScripts.GameActor;
using GameScripts.GameAgent.MonsterFsm;
using UniFramework.Machine;
using UnityEngine;

namespace GameScripts.GameAgent.TowerFsm
{
    public class FsmTowerBuild : IStateNode
    {
        private TowerAgent _owner;
        private StateMachine _machine;

        private TowerProgressUIActor _towerProgressUIActor;
        private Vector3 _progressActorOffset = new Vector3(0, -35, 0);

        private float _currentTime;
        /// <summary>
        /// Build length in seconds once the delay has run out.
        /// </summary>
        private float _buildTime = 2f;

        /// <summary>
        /// Copied from the owner's ProgressDelayTime, which StartStateMachineBuild sets before the
        /// machine runs.
        /// </summary>
        private float _delayTime;
        
        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as TowerAgent;
        }

        void IStateNode.OnEnter()
        {
            _delayTime = _owner.ProgressDelayTime;
            _towerProgressUIActor = new TowerProgressUIActor();
            _towerProgressUIActor.SetProgress(0);
            _towerProgressUIActor.Position = GameUtils.WorldToScreenPoint(Locator.UIManager.BattleUICanvasRect, _owner.Position) +
                                             _progressActorOffset;
            _owner.TowerActor.SetTransparent(0);
        }

        void IStateNode.OnUpdate()
        {
            _delayTime -= Time.deltaTime;
            // No progress is made until the delay has counted down to zero or below.
            if (_delayTime > 0)
            {
                return;
            }
            _currentTime += Time.deltaTime;
            // Example: one second into the build gives 1 / 2 = 0.5, which sets both the bar and
            // the opacity.
            var progress = Mathf.Clamp01(_currentTime / _buildTime);
            _towerProgressUIActor.SetProgress(progress);
            _owner.TowerActor.SetTransparent(progress);

            if (_currentTime >= _buildTime)
            {
                GameEventDefine.BuildTowerFinishEvent.SendEventMessage();
                _machine.ChangeState<FsmTowerIdle>();
            }
        }

        void IStateNode.OnExit()
        {
            if (_towerProgressUIActor != null)
            {
                _towerProgressUIActor.Dispose();
                _towerProgressUIActor = null;
            }
            // Forced because the owner's LoadHpBar would otherwise skip loading while the build
            // state is current.
            _owner.LoadHpBar(true);
        }
    }
}
