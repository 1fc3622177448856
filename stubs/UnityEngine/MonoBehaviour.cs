// Stand-in for UnityEngine.MonoBehaviour (Unity engine is not available here).
// Awake, Start, Update and OnDestroy are found by reflection (private or public, declared on the
// class or a base class) and called by GameObject and EngineLoop as Unity would.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        [NonSerialized] internal bool _awoken;
        [NonSerialized] internal bool _started;

        private static MethodInfo FindMessage(Type type, string message)
        {
            var key = (type, message);
            if (s_methods.TryGetValue(key, out MethodInfo method))
                return method;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                    break;
            }
            s_methods[key] = method;
            return method;
        }

        internal void SendMessageInternal(string message)
        {
            MethodInfo method = FindMessage(GetType(), message);
            if (method == null)
                return;
            try
            {
                method.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs an exception of a message and goes on with the next object.
                Debug.LogException(e.InnerException ?? e);
            }
        }

        internal void DoAwake()
        {
            if (_awoken || _destroyed)
                return;
            _awoken = true;
            SendMessageInternal("Awake");
        }
    }
}
