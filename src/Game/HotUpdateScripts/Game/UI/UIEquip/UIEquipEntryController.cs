/*
 * Shows one row of equipment info: either an attribute id and value, or an equip entry's text
 * colored by where its first parameter falls in the configured range, plus a valid/invalid state.
 * Each public setter stores its values and calls a matching Inner method. The Inner methods return
 * early until the view is loaded, so values set before loading are kept in the fields. Inited then
 * replays all three so the view shows them once it exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UI;
using cfg;
using GameBase;
using GameScripts.Enum;
using GameScripts.GameFunc;
using GameScripts;

namespace GameScripts.UI.UIEquip
{
    /// <summary>
    /// 装备UI 界面
    /// </summary>
    public class UIEquipEntryController : global::UI.UIWidgetController
    {
        private UIEquipEntryView _view;
        private int _attributeId;
        private int _attributeValue;
        private int _entryId;
        private List<int> _entryParams;
        /// <summary>
        /// Starts true, and SetAttribute sets it back to true, so attribute rows show as valid
        /// unless SetIsValid is called afterwards.
        /// </summary>
        private bool _isValid = true;

        public UIEquipEntryController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();

            _prefabPath = "UIEquipEntry";
        }

        protected override void Inited()
        {
            base.Inited();

            _view = _viewObj.GetComponent<UIEquipEntryView>();

            // Setters called before loading returned early without touching _view, so the stored
            // values are pushed to the view here.
            InnerSetAttribute();
            InnerSetEntryValue();
            InnerSetIsValid();
        }

        public void SetAttribute(int attributeId, int attributeValue)
        {
            _attributeId = attributeId;
            _attributeValue = attributeValue;
            _isValid = true;
            InnerSetAttribute();
        }

        private void InnerSetAttribute()
        {
            if (!IsLoaded)
                return;

            // An id of zero or less means no attribute was set, so the row is left as it is.
            if (_attributeId <= 0)
                return;

            _view.SetAttribute(_attributeId, _attributeValue);
        }

        public void SetEntryValue(int entryId, List<int> entryParams)
        {
            _entryId = entryId;
            _entryParams = entryParams;
            InnerSetEntryValue();
        }

        private void InnerSetEntryValue()
        {
            if (!IsLoaded)
                return;

            if (_entryId <= 0)
                return;

            var configEntry = GameBase.Locator.ConfigManager.GetEquipEntry(_entryId);
            _view.SetValueStr(EquipFunc.GetEquipEntryStr(configEntry.Type, _entryParams));

            int min = 0;
            int max = 0;
            // With a single configured parameter, min equals max, so GetEntryIsValid-independent
            // coloring always falls through to the last color in GetEntryValueColor.
            if (configEntry.UsedParams.Count < 2)
            {
                max = configEntry.UsedParams[0];
                min = configEntry.UsedParams[0];
            }
            else
            {
                min = configEntry.UsedParams[0];
                max = configEntry.UsedParams[1];
            }

            // Only the first used parameter decides the color.
            _view.SetStrValueColor(GetEntryValueColor(_entryParams[0], min, max));
        }

        private string GetEntryValueColor(int val, int min, int max)
        {
            if(min!=max)
            {
                // Example: val 15, min 10, max 20 gives progress 0.5, which fails the 0.5 check
                // and passes the 0.7 check, returning "#8E00BE". A val below min gives a negative
                // progress and the first color. Progress of 0.9 or more, or min equal to max,
                // reaches the final return.
                float progress = (val - min) / (float)(max - min);
                if (progress < 0.1f)
                    return "#CBC2BB";
                else if (progress < 0.3f)
                    return "#54BB00";
                else if (progress < 0.5f)
                    return "#008FBA";
                else if (progress < 0.7f)
                    return "#8E00BE";
                else if (progress < 0.9f)
                    return "#BA6200";
            }

            return "#FF0003";
        }

        public void SetIsValid(bool isValid)
        {
            _isValid = isValid;
            InnerSetIsValid();
        }

        private void InnerSetIsValid()
        {
            if (!IsLoaded)
                return;

            _view.SetValid(_isValid);
        }
    }
}
