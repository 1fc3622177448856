// Stand-in for UniFramework.Event.IEventMessage (UniFramework is not available here).
namespace UniFramework.Event
{
    public interface IEventMessage
    {
    }
}
