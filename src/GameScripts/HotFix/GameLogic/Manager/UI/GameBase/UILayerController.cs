/*
 * Adds window behaviour on top of UIBaseController. When the view loads, it brings the view to the
 * front, runs the open-audio hook and applies the safe area if one was requested. Reset swaps the
 * arguments and reruns OnOpen on a loaded view. Close runs OnClose and then Dispose, while
 * CloseSelf routes the close through the UI manager.
 */
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace UI
{
    public class UILayerController : UIBaseController
    {
        protected WINDOWSIGN _sign;
        protected UILayerController(List<object> arguments) : base(arguments)
        {
        }
        
        /// <summary>
        /// This empty override replaces the base Init, so subclasses that call base.Init get no
        /// extra setup.
        /// </summary>
        protected override void Init()
        {
            
        }

        /// <summary>
        /// Runs once the view loads, so OnOpen can touch _viewObj safely.
        /// </summary>
        protected override void Inited()
        {
            OnOpen();
            PlayOpenAudio();
            InnerSetSafeArea();
        }
        
        

        public virtual void OnOpen()
        {
            // Moving the view to the last sibling draws it above the other windows under the same
            // parent.
            _viewObj.transform.SetAsLastSibling();
        }
        // 播放界面打开的音效
        public virtual void PlayOpenAudio()
        {
        }

        public void Reset(List<object> arguments)
        {
            _arguments = arguments;
            if (IsLoaded)
            {
                OnOpen();
            }
        }

        public void OnClose()
        {
            
        }
        
        public void Close()
        {
            OnClose();
            Dispose();
        }
        
        protected void CloseSelf()
        {
            // Going through UIManager instead of calling Close lets the manager handle the close.
            GameBase.Locator.UIManager.CloseWindow(this);
        }
        
        /// <summary>
        /// A fallback for subclasses that do not declare their own static CreateWindow; it logs an
        /// error and still returns a plain layer.
        /// </summary>
        protected static UILayerController CreateWindow(List<object> arguments)
        {
            Debug.LogError($"Please Override CreateWindow");
            return new UILayerController(arguments);
        }

        public void SetSafeArea()
        {
            _isSafeArea = true;
            InnerSetSafeArea();
        }

        private void InnerSetSafeArea()
        {
            if (!IsLoaded)
            {
                return;
            }

            if (!_isSafeArea)
            {
                return;
            }

            // Converts the safe area from pixels to anchor fractions. For example, on a 1000x2000
            // screen with a safe area at (0,80) of size 1000x1840, the anchors become min (0,0.04)
            // and max (1,0.96).
            var area = Screen.safeArea;
            var rectTransform = _viewObj.GetComponent<RectTransform>();
            var min = area.position;
            var max = area.position + area.size;
            min.x /= Screen.width;
            min.y /= Screen.height;
            max.x /= Screen.width;
            max.y /= Screen.height;
            rectTransform.anchorMin = min;
            rectTransform.anchorMax = max;
        }
    }
}
