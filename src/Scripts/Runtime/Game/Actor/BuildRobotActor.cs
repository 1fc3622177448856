/*
 * Flies a build robot from its current position to a target, plays a dig routine there, then flies
 * it back to the world origin and disposes it. Both Inited and SetTargetPos call PlayAnimation.
 * PlayAnimation does nothing until the prefab is loaded and a non-zero target is set, so the trip
 * starts from whichever of the two happens last. The whole trip is one DOTween sequence, and its
 * completion calls Dispose.
 */
using DG.Tweening;
using UnityEngine;

namespace GameScripts.GameActor
{
    public class BuildRobotActor : BaseActor
    {
        private Vector3 _targetPos;
        /// <summary>
        /// Holds the trip built by PlayAnimation; its OnComplete ends the actor's life.
        /// </summary>
        private Sequence _sequence;

        protected override void Init()
        {
            PrefabPath = "BuildRobotPre";
        }

        protected override void Inited()
        {
            base.Inited();
            PlayAnimation();
        }

        public void SetTargetPos(Vector3 pos)
        {
            _targetPos = pos;
            PlayAnimation();
        }

        private void PlayAnimation()
        {
            // A zero target means none has been set yet; the origin is also where the robot
            // returns to.
            if (_targetPos == Vector3.zero)
            {
                return;
            }

            if (!IsLoaded)
            {
                return;
            }

            UpdateDirection();
            // Both flights use this duration, measured from the current position to the target;
            // e.g. a distance of 3 at a speed of 1.5 gives 2 for the trip out and 2 for the trip
            // back.
            float flyDuration = Vector3.Distance(Transform.position, _targetPos) / CodeConfig.BuildRobotMoveSpeed;
            _sequence = DOTween.Sequence();
            // The robot bobs between 0.2 above and 0.2 below the target, and it lands at the lower
            // point.
            var targetUpPos = _targetPos + new Vector3(0, 0.2f, 0);
            var targetDownPos = _targetPos + new Vector3(0, -0.2f, 0);
            _sequence.Append(Transform.DOMove(targetDownPos, flyDuration));
            // 达到目标后，做摆头动作
            _sequence.Append(Transform.DORotate(Vector3.zero, CodeConfig.BuildRobotRotateTime));
            // 左右两次挖土动作
            for (int i = 0; i < 2; i++)
            {
                // Each rise takes 0.5 and plays the dig sound when it ends, so the sound plays
                // twice per trip.
                _sequence.Append(Transform.DOMove(targetUpPos, 0.5f).OnComplete(() =>
                {
                    GameBase.Locator.AudioManager.PlaySound("jianzao1", 0.2f);
                }));
                _sequence.Append(Transform.DOMove(targetDownPos, 0.5f));
            }

            // Turns to face the origin from the landing point before flying home.
            _sequence.Append(Transform.DORotate(GetBackDirection(targetDownPos), CodeConfig.BuildRobotRotateTime));
            _sequence.Append(Transform.DOMove(Vector3.zero, flyDuration));
            _sequence.OnComplete(Dispose);
        }

        private void UpdateDirection()
        {
            // Points the sprite's up axis at the target. Atan2 gives 0 degrees for a target
            // straight to the right, which minus 90 becomes -90; a target straight above gives 90
            // - 90 = 0.
            Vector3 directionToTarget = _targetPos - Transform.position;
            // 使用Atan2计算角度
            float angle = Mathf.Atan2(directionToTarget.y, directionToTarget.x) * Mathf.Rad2Deg;
            // 如果您的精灵默认朝右（0度），需要减去90度来让位图朝上
            angle = angle - 90f;
            Rotation = new Vector3(0f, 0f, angle);
        }

        private Vector3 GetBackDirection(Vector3 pos)
        {
            // Uses the same angle rule as UpdateDirection, but aims from pos toward the world
            // origin, and returns the result for a rotate tween instead of applying it.
            Vector3 directionToTarget = Vector3.zero - pos;
            // 使用Atan2计算角度
            float angle = Mathf.Atan2(directionToTarget.y, directionToTarget.x) * Mathf.Rad2Deg;
            // 如果您的精灵默认朝右（0度），需要减去90度来让位图朝上
            angle = angle - 90f;
            return new Vector3(0f, 0f, angle);
        }
    }
}
