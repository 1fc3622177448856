/*
 * Settings window. It closes on the mask or close button, and the gift button closes it and then
 * opens the gift window. The audio slider starts at the stored volume and writes each change back
 * through PlayerConfigManager.
 */
using System.Collections.Generic;
using GameBase;

namespace UI.UISetting
{
    public class UISettingController : UILayerController
    {
        private UISettingView _view;
        protected UISettingController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UISettingView";
        }

        public static UISettingController CreateWindow(List<object> arguments)
        {
            return new UISettingController(arguments);
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UISettingView>();
            _view.InitView();
            _view.MaskBtn.SetClick(CloseSelf);
            _view.CloseBtn.SetClick(CloseSelf);
            _view.GiftBtn.SetClick(OnGiftBtnClick);

            _view.AudioBar.value = Locator.PlayerConfigManager.GetAudioVolumeValue();
            // The value is set before the listener is attached, so the initial assignment does not
            // write the volume back; clearing first leaves only this listener.
            _view.AudioBar.onValueChanged.RemoveAllListeners();
            _view.AudioBar.onValueChanged.AddListener(OnAudioBarValueChanged);
        }

        private void OnAudioBarValueChanged(float value)
        {
            Locator.PlayerConfigManager.SetAudioVolumeValue(value);
        }

        private void OnGiftBtnClick()
        {
            CloseSelf();
            Locator.UIManager.OpenWindow(WINDOWSIGN.GIFT, null);
        }
    }
}
