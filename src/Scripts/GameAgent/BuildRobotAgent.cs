/*
 * Wraps a BuildRobotActor and passes target positions on to it.
 */
using GameScripts.GameActor;
using UnityEngine;

namespace GameScripts.GameAgent
{
    public class BuildRobotAgent : BaseAgent
    {
        private BuildRobotActor _buildRobotActor;
        private Vector3 _targetPos;
        public BuildRobotAgent()
        {
        }

        public void SetTargetPos(Vector3 pos)
        {
            _targetPos = pos;
            // _buildRobotActor is set only in Inited, so a call before initialization throws a
            // NullReferenceException.
            _buildRobotActor.SetTargetPos(pos);
        }

        protected override void Inited()
        {
            _buildRobotActor = Actor as BuildRobotActor;
        }

        protected override BaseActor GetActor()
        {
            return new BuildRobotActor();
        }
    }
}
