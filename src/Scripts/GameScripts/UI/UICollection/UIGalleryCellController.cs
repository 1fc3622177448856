/*
 * Shows one gallery entry, whose id comes from arguments[0]. When DataManager reports the entry's
 * state as UNLOCK, the view is given the id to display it; in every other state, the view shows
 * its locked look.
 */
using UI;
using GameScripts.GameFunc;
using GameScripts;
using cfg;
using System.Collections.Generic;

namespace GameScripts.UI.UICollection
{
    public class UIGalleryCellController : UIWidgetController
    {
        private UIGalleryCellView _view;
        private int _galleryId;

        public UIGalleryCellController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIGalleryCell";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIGalleryCellView>();
            _galleryId = (int)_arguments[0];

            if (GameBase.Locator.DataManager.GetGalleryState(_galleryId) == (int)GameScripts.Enum.GALLERY_STATE.UNLOCK)
            {
                _view.SetGalleryId(_galleryId);
            }
            else
            {
                _view.SetLock();
            }
        }
    }
}
