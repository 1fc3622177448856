/*
 * Shows the text passed as its first argument in the "UINoticeItem" prefab and slides it upward
 * over one second. The owner calls Update with each frame's delta; it runs down the lifetime and
 * moves the view. IsDead becomes true once the countdown passes zero.
 */
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace GameScripts.UI.UINotice
{
    public class UINoticeItemController : UIWidgetController
    {
        //动画 1秒内完成
        private const float LIFE_TIME = 1f;
        
        private UINoticeItemView _view;
        private float _lifeTime = LIFE_TIME;
        private string _content;
        
        public bool IsDead => (_lifeTime < 0);
        
        public UINoticeItemController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UINoticeItem";
            _content = (string)_arguments[0];
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UINoticeItemView>();
            _view.SetString(_content);
            UpdatePosition();
        }

        public void Update(float deltaTime)
        {
            // Counting stops once the lifetime is negative, so IsDead stays true.
            if (_lifeTime >= 0)
            {
                _lifeTime -= deltaTime;
            }

            // The transform is only moved once the prefab has loaded.
            if (IsLoaded)
            {
                UpdatePosition();
            }
        }

        private void UpdatePosition()
        {
            // The offset grows from y 0 at full life to y 100 at zero life. For example, with 0.5
            // seconds left the item sits at y 50. The last step can overshoot slightly past 100.
            _viewObj.transform.localPosition = new Vector3(0, 100, 0) * (1 - _lifeTime / LIFE_TIME);
        }
    }
}
