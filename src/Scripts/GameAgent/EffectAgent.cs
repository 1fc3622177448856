/*
 * A timed effect. Inited loads the lifetime from the overridable GetLifeTime, and Update counts it
 * down and asks the battle agent to remove the effect once it runs out.
 */
using GameScripts.GameActor;
using UnityEngine;

namespace GameScripts.GameAgent
{
    public class EffectAgent : BaseAgent
    {
        /// <summary>
        /// 生命时长
        /// </summary>
        protected float _lifeTime;
        
        protected virtual float GetLifeTime()
        {
            return 0.2f;
        }

        protected override void Inited()
        {
            // The lifetime is read only here, so overriding GetLifeTime affects only effects
            // initialised afterward.
            _lifeTime = GetLifeTime();
        }
        
        public void Update(float deltaTime)
        {
            _lifeTime -= deltaTime;

            // A lifetime of 0.2 with a deltaTime of 0.15 reaches -0.1 on the second call. Removal
            // is requested on every call from then on until something stops the updates.
            if (_lifeTime <=0)
            {
                GameBase.Locator.BattleManager.BattleAgent?.RemoveEffect(this);
            }
        }
    }
}
