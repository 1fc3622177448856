// Stand-in for UnityEngine.Touch (Unity engine is not available here); a host tap is one touch for a frame.
namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
    }
}
