/*
 * Drives one tower-type cell in the bag's tower menu. It shows that type's icon, broadcasts the
 * type when tapped and tracks a selected flag. It also registers a red dot under the "BagTower"
 * key with the type as its sub-key.
 */
using UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using GameBase;
using GameScripts.EventDefines;
using GameScripts.Enum;

namespace GameScripts.UI.UIBag
{
    public class UIBagTowerMenuCellController : UIWidgetController
    {
        private UIBagTowerMenuCellView _view;
        private int _towerType;
        private bool _isSelected;

        public UIBagTowerMenuCellController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIBagTowerInfoMenuCell";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIBagTowerMenuCellView>();

            // The first argument must be a boxed int, because the unboxing cast throws otherwise.
            _towerType = (int) _arguments[0];
            _view.SetTowerIcon(_towerType);
            _view.CellBtn.SetClick(OnClick);
            InnerSetSelected();
            // Old red dots are removed before a new root is recorded at offset (34, 41) and the
            // cell is registered with the red dot manager.
            RemoveAllRedDot();
            RecordRedDotRoot("BagTower", _towerType.ToString(), _view.transform, new Vector2(34.0f, 41.0f));
            Locator.RedDotManager.Register("BagTower", _towerType.ToString(), this);
        }

        private void OnClick()
        {
            // This only broadcasts the type, and the highlight changes only through SetSelected.
            GameEventDefine.BagTowerTypeClickEvent.SendEventMessage(_towerType);
        }

        public void SetSelected(bool isSelected)
        {
            _isSelected = isSelected;
            InnerSetSelected();
        }

        /// <summary>
        /// SetSelected may run before the view loads, in which case the flag is kept and later
        /// applied by the call in Inited.
        /// </summary>
        private void InnerSetSelected()
        {
            if (!IsLoaded)
            {
                return;
            }
            
            _view.SetSelected(_isSelected);
        }
    }
}
