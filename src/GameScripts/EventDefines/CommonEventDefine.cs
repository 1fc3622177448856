/*
 * Declares an empty container class that defines no event messages.
 */
using UniFramework.Event;

namespace GameScripts.EventDefines
{
    public class CommonEventDefine
    {
    }
}
