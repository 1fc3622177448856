/*
 * Groups two ad messages that carry no data. Each static SendEventMessage builds a fresh instance
 * and hands it to UniEvent.SendMessage.
 */
using UniFramework.Event;

namespace GameScripts.EventDefines
{
    public class AdEventDefine
    {
        public class AdNoLoadEvent : IEventMessage
        {
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new AdNoLoadEvent());
            }
        }
        public class AdPlayEvent : IEventMessage
        {
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new AdPlayEvent());
            }
        }
    }
}
