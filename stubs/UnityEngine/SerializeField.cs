// Stand-in for UnityEngine.SerializeField (Unity engine is not available here); Instantiate copies such fields.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
