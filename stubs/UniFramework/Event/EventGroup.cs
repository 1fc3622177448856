// Stand-in for UniFramework.Event.EventGroup (UniFramework is not available here).
using System;
using System.Collections.Generic;

namespace UniFramework.Event
{
    public class EventGroup
    {
        private readonly Dictionary<Type, List<Action<IEventMessage>>> _cachedListener = new Dictionary<Type, List<Action<IEventMessage>>>();

        public void AddListener<TEvent>(Action<IEventMessage> listener) where TEvent : IEventMessage
        {
            var eventType = typeof(TEvent);
            if (!_cachedListener.TryGetValue(eventType, out var list))
            {
                list = new List<Action<IEventMessage>>();
                _cachedListener.Add(eventType, list);
            }
            // A repeated listener is dropped silently here, whereas UniFramework also logs a
            // warning.
            if (list.Contains(listener))
            {
                return;
            }
            list.Add(listener);
            UniEvent.AddListener(eventType, listener);
        }

        public void RemoveAllListener()
        {
            foreach (var pair in _cachedListener)
            {
                foreach (var listener in pair.Value)
                {
                    UniEvent.RemoveListener(pair.Key, listener);
                }
            }
            _cachedListener.Clear();
        }
    }
}
