// Stand-in for UnityEngine.Renderer (Unity engine is not available here); nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }
}
