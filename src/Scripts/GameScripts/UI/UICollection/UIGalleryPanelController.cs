/*
 * Builds the gallery tab. After loading its view, it adds one UIGalleryCellController under
 * ContentRoot for each entry of the configured gallery list, passing the entry's Id as the cell's
 * only argument. Cells appear in the list's order.
 */
using System.Collections.Generic;
using UI;

namespace GameScripts.UI.UICollection
{
    public class UIGalleryPanelController : UIWidgetController
    {
        private UIGalleryPanelView _view;
        
        public UIGalleryPanelController(List<object> arguments) : base(arguments)
        {
        }
        
        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIGalleryPanel";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIGalleryPanelView>();
            // Clearing first means the panel holds only the cells built in this pass.
            RemoveAllWidget();
            var galleryList = GameBase.Locator.ConfigManager.GetGalleryList();
            foreach (var gallery in galleryList)
            {
                UIGalleryCellController controller = new UIGalleryCellController(new List<object>(){gallery.Id});
                controller.Root = _view.ContentRoot;
                AddWidget(controller);
            }
        }
    }
}
