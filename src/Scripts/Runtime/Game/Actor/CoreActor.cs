/*
 * Actor for the EnergyCore prefab that caches the prefab's Animator after loading, so callers can
 * play named animation states on it.
 */
using UnityEngine;

namespace GameScripts.GameActor
{
    /// <summary>
    /// 核心角色（能量核心）
    /// </summary>
    public class CoreActor : BaseActor
    {
        private Animator _animator;

        protected override void Init()
        {
            PrefabPath = "EnergyCore";
        }

        protected override void Inited()
        {
            base.Inited();
            _animator = ActorObject.GetComponent<Animator>();
        }

        public void PlayAnimation(string name)
        {
            // Does nothing before loading or when the prefab has no Animator, since _animator is
            // only assigned in Inited.
            if (_animator != null)
            {
                _animator.Play(name);
            }
        }
    }
}
