/*
 * Shows and edits the experience of one treasure bond that cannot level up yet. The parent pushes
 * the current selection of collectibles through UpdateItemSelected, and UpdateExp redraws the bar
 * and label. CheckItemSelected refuses new picks once the preview reaches the level requirement.
 * OnConfirmClick sends the selection to the data layer.
 */
using System.Collections.Generic;
using cfg;
using GameBase;
using GameScripts.GameData;
using GameScripts.GameFunc;
using GameScripts.UI.UICollection;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GameScripts.UI.UITreasureBondUpgrade
{
    public class UITreasureBondExpPanelController : UIWidgetController, ITreasureBondItemUpdate
    {
        private UITreasureBondExpPanelView _view;
        private int _bondId;
        
        /// <summary>
        /// Holds the list last pushed by the parent window, one entry per selected copy; the list
        /// is stored, not copied.
        /// </summary>
        private List<TypeItemValue> _toConsumeList = new List<TypeItemValue>();
        /// <summary>
        /// Set by UpdateExp whenever the previewed experience reaches the level requirement; read
        /// by CheckItemSelected.
        /// </summary>
        private bool _isFull = false;
        
        public UITreasureBondExpPanelController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();

            _prefabPath = "UITreasureBondExpPanel";
        }

        protected override void Inited()
        {
            base.Inited();

            _view = _viewObj.GetComponent<UITreasureBondExpPanelView>();
            
            // The first argument must be a boxed int bond id, or the cast throws.
            _bondId = (int)_arguments[0];

            UpdateExp();
        }

        private void UpdateExp()
        {
            TreasureBondSaveData treasureBondSaveData = Locator.DataManager.GetTreasureBondSaveData(_bondId);

            int maxExp = Locator.ConfigManager.GetTreasureBond(_bondId, treasureBondSaveData.Level).Exp;
            int curExp = treasureBondSaveData.Exp;

            // The preview adds the experience of the selected items to the saved value, e.g. saved
            // 30 plus 50 from the selection against a max of 60 gives a label of "80/60", a bar
            // value of 80/60 and _isFull true.
            curExp += CollectionFunc.GetTreasureCollectionExp(_toConsumeList);
            
            _isFull = curExp >= maxExp;
            
            _view.ExpBar.SetValue((float)curExp / maxExp);
            _view.ExpLabel.text = $"{curExp}/{maxExp}";
        }
        
        /// <summary>
        /// The item id is ignored: once full, every new selection is refused with a notice. The
        /// parent only asks here for unselected items, so deselecting still works.
        /// </summary>
        public bool CheckItemSelected(int itemId)
        {
            if (_isFull)
            {
                Locator.NoticeManager.OnNotice($"经验已满");
                return false;
            }

            return true;
        }

        public void UpdateItemSelected(List<TypeItemValue> typeItemValueList)
        {
            _toConsumeList = typeItemValueList;

            UpdateExp();
        }

        public void OnConfirmClick()
        {
            // Confirming with nothing selected does nothing.
            if (_toConsumeList.Count == 0)
            {
                return;
            }
            
            Locator.DataManager.TreasureBondAddExpOperation(_bondId, _toConsumeList);
        }
    }
}
