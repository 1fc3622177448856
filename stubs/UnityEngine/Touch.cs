// Stand-in for UnityEngine.Touch (Unity engine is not available here); the stand-in Input has no touches.
namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
    }
}
