// Stand-in for UniFramework.Event.UniEvent (UniFramework is not available here).
using System;
using System.Collections.Generic;

namespace UniFramework.Event
{
    public static class UniEvent
    {
        private static readonly Dictionary<Type, List<Action<IEventMessage>>> _listeners = new Dictionary<Type, List<Action<IEventMessage>>>();

        public static void AddListener(Type eventType, Action<IEventMessage> listener)
        {
            if (!_listeners.TryGetValue(eventType, out var list))
            {
                list = new List<Action<IEventMessage>>();
                _listeners.Add(eventType, list);
            }
            list.Add(listener);
        }

        public static void RemoveListener(Type eventType, Action<IEventMessage> listener)
        {
            if (_listeners.TryGetValue(eventType, out var list))
            {
                list.Remove(listener);
            }
        }

        /// <summary>
        /// Delivers the message to every listener of its type; a listener removed during delivery is skipped.
        /// </summary>
        public static void SendMessage(IEventMessage message)
        {
            if (!_listeners.TryGetValue(message.GetType(), out var list))
            {
                return;
            }
            foreach (var listener in list.ToArray())
            {
                if (list.Contains(listener))
                {
                    listener.Invoke(message);
                }
            }
        }

        /// <summary>
        /// Stand-in only: drops every listener (used before a new game).
        /// </summary>
        public static void ClearAll()
        {
            _listeners.Clear();
        }
    }
}
