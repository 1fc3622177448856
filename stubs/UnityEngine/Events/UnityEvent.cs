// Stand-in for UnityEngine.Events.UnityEvent, UnityEvent<T0> and UnityEventBase (Unity engine is not available here).
// Listeners added at run time, called in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> _listeners = new List<Delegate>();

        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        /// <summary>
        /// Removes only the first matching entry (List.Remove), unlike Unity, which drops every
        /// run-time listener with the same target and method.
        /// </summary>
        public void RemoveListener(UnityAction call)
        {
            _listeners.Remove(call);
        }

        public void Invoke()
        {
            foreach (Delegate call in _listeners.ToArray())
                ((UnityAction)call)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            _listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            _listeners.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in _listeners.ToArray())
                ((UnityAction<T0>)call)(arg0);
        }
    }
}
