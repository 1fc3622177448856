/*
 * An abstract buff with hooks for apply, per-update and remove, and an ID that only subclasses can
 * set.
 */
namespace GameScripts.GameBattle
{
    public abstract class BuffBase
    {
        public abstract void OnApply();
        public abstract void OnUpdate();
        public abstract void OnRemove();
        public int ID { get; protected set; }
    }
}
