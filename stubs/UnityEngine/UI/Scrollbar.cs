// Stand-in for UnityEngine.UI.Scrollbar (Unity engine is not available here).
// Setting value (clamped to 0..1) raises onValueChanged when it changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        private float _value;
        private ScrollEvent _onValueChanged = new ScrollEvent();

        public float value
        {
            get { return _value; }
            set
            {
                float clamped = Mathf.Clamp01(value);
                if (_value == clamped)
                    return;
                _value = clamped;
                _onValueChanged.Invoke(clamped);
            }
        }

        public ScrollEvent onValueChanged
        {
            get { return _onValueChanged; }
            set { _onValueChanged = value; }
        }
    }
}
