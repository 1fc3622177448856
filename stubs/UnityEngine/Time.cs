// Stand-in for UnityEngine.Time (Unity engine is not available here); EngineLoop.RunFrame drives it.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }
}
