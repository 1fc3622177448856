// Stand-in for UnityEngine.SpriteRenderer (Unity engine is not available here); it keeps what it would draw.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
    }
}
