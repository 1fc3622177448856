// Stand-in for UniFramework.Machine.IStateNode (UniFramework is not available here).
namespace UniFramework.Machine
{
    public interface IStateNode
    {
        void OnCreate(StateMachine machine);
        void OnEnter();
        void OnUpdate();
        void OnExit();
    }
}
