/*
 * Overrides GetActor so each call returns a new SelectActor, with none cached.
 */
using GameScripts.GameActor;

namespace GameScripts.GameAgent
{
public class SelectAgent : BaseAgent
{
    protected override BaseActor GetActor()
    {
        return new SelectActor();
    }
}

}
