// Stand-in for Luban.SerializationException (the Luban runtime library is not available here).
using System;

namespace Luban
{
    public class SerializationException : Exception
    {
        public SerializationException()
        {
        }

        public SerializationException(string msg) : base(msg)
        {
        }
    }
}
