/*
 * A short-lived visual effect whose lifetime is counted down by EffectAgent.Update before it is
 * removed.
 */
using GameScripts.GameActor;
using UnityEngine;

namespace GameScripts.GameAgent
{
    public class Bullet2RangeEffectAgent : EffectAgent
    {
        protected override float GetLifeTime()
        {
            return 0.278f;
        }

        protected override BaseActor GetActor()
        {
            return new Bullet2RangeEffectActor();
        }
    }
}
