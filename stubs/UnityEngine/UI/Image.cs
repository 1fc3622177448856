// Stand-in for UnityEngine.UI.Image (Unity engine is not available here): keeps its sprite, type and fill.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        private Sprite _sprite;
        private Type _type;
        private float _fillAmount = 1f;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        public Type type
        {
            get { return _type; }
            set { _type = value; }
        }

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }

        // As in Unity: the size of the sprite.
        public void SetNativeSize()
        {
            if (_sprite != null)
                rectTransform.sizeDelta = _sprite.rect.size;
        }
    }
}
