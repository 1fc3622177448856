/*
 * Creates the range effect agent that matches the BULLET2 or BULLET3 effect type.
 */
using GameScripts.Enum;
using GameScripts.GameAgent;

namespace GameScripts.GameFunc
{
    public class EffectFactory
    {
        public static EffectAgent CreateEffectAgent(EFFECT_AGENT_TYPE effectAgentType)
        {
            switch (effectAgentType) {
                case EFFECT_AGENT_TYPE.BULLET2:
                    return new Bullet2RangeEffectAgent();
                case EFFECT_AGENT_TYPE.BULLET3:
                    return new Bullet3RangeEffectAgent();
                // Other types return null rather than throwing, so callers must check the result.
                default: return null;
            }
        }
    }
}
