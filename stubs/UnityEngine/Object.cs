// Stand-in for UnityEngine.Object (Unity engine is not available here).
// A destroyed Object compares equal to null and is false as a bool, as in Unity.
namespace UnityEngine
{
    public partial class Object
    {
        private static int s_nextId;
        private int _instanceId = ++s_nextId;
        [System.NonSerialized] internal bool _destroyed;
        private string _name;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && _destroyed;
        }

        public override int GetHashCode()
        {
            return _instanceId;
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        // The object goes at the end of the current frame (EngineLoop.RunFrame).
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
                EngineLoop.ScheduleDestroy(obj);
        }

        // There is only one scene here, so nothing to keep across scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }
}
