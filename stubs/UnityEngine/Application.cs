// Stand-in for UnityEngine.Application (Unity engine is not available here).
// persistentDataPath has a setter here (stand-in only); the host and the tests point it at a save folder.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "save");
    }
}
