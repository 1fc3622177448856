/*
 * Shows one equipment icon widget built from either a saved equipment guid or a bare equipment id,
 * plus a level and an optional click-enable flag. Init reads those arguments before the view
 * exists. Inited then binds the view, draws quality, icon and level, and applies any click handler
 * or red dot that callers set before loading finished. By default a click opens the equipment info
 * window with the same kind of arguments the widget was built from. When an equipment update event
 * carries this widget's guid, it rereads id and level from save data and redraws.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UI;
using GameBase;
using GameScripts.GameData;
using static GameScripts.EventDefines.GameEventDefine;
using UniFramework.Event;

namespace GameScripts.UI.UIEquip
{
    /// <summary>
    /// 装备图标
    /// </summary>
    public class UIEquipController : global::UI.UIWidgetController
    {
        private UIEquipView _view;
        /// <summary>
        /// Null when the widget was built from a plain equipment id; in that case the info window
        /// receives the id instead of a guid.
        /// </summary>
        private string _guid;
        private int _equipId;
        private int _level;
        private bool _isRedDot;
        /// <summary>
        /// Holds a caller-supplied click handler until the view is loaded, and is cleared once
        /// applied.
        /// </summary>
        private UnityAction _clickAction;
        private bool _isEnableClick = true;

        public UIEquipController(List<object> arguments) : base(arguments)
        {
        }

        public string GetGuid()
        {
            return _guid;
        }

        protected override void Init()
        {
            base.Init();

            _prefabPath = "UIEquip";

            // Argument 0 is either a guid string or a boxed int id. The as-cast yields null for
            // the int case, which selects the id branch. If a guid has no save data, _equipId
            // keeps its default of 0.
            _guid = _arguments[0] as string;
            if (_guid == null)
            {
                _equipId = (int)_arguments[0];
            }
            else
            {
                EquipSaveData? equipSaveData = GameBase.Locator.DataManager.GetEquipSaveData(_guid);
                if (equipSaveData != null)
                    _equipId = equipSaveData.Value.Id;
            }

            // Argument 1 must be a boxed int level; argument 2, if present, must be a boxed bool.
            _level = (int)_arguments[1];

            if (_arguments.Count > 2)
                _isEnableClick = (bool)_arguments[2];
            else
                _isEnableClick = true;
        }

        protected override void Inited()
        {
            base.Inited();

            _view = _viewObj.GetComponent<UIEquipView>();
            _view.InitView();
            // The default handler is bound first so that InnerSetOnClick below can overwrite it
            // with a custom one.
            _view.ItemBtn.SetClick(OnItemClick);

            UpdateItemInfo();
            SetClickEnable();
            // Applies a handler and red dot stored while loading. This has to come after the
            // default binding above, otherwise OnItemClick would replace the custom handler.
            InnerSetOnClick();
            InnerSetRedDot();
        }

        private void RefreshEquipInfo()
        {
            EquipSaveData? equipSaveData = GameBase.Locator.DataManager.GetEquipSaveData(_guid);
            if (equipSaveData != null)
            {
                _equipId = equipSaveData.Value.Id;
                _level = equipSaveData.Value.Level;
            }

            UpdateItemInfo();
        }

        private void UpdateItemInfo()
        {
            _view.SetEquipId(_equipId);
            _view.SetLevel(_level);
        }

        private void SetClickEnable()
        {
            _view.ItemBtn.enabled = _isEnableClick;
        }

        /// <summary>
        /// Rebuilds the pair used at creation, guid or id first and then the current level, so the
        /// info window sees the level as refreshed by update events.
        /// </summary>
        private List<object> GetArguments()
        {
            if (_guid == null)
            {
                List<object> arguments = new List<object>();
                arguments.Add(_equipId);
                arguments.Add(_level);
                return arguments;
            }
            else
            {
                List<object> arguments = new List<object>();
                arguments.Add(_guid);
                arguments.Add(_level);
                return arguments;
            }
        }

        private void OnItemClick()
        {
            GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.EQUIP_INFO, GetArguments());
        }

        public void SetOnClick(UnityAction onClick)
        {
            _clickAction = onClick;
            InnerSetOnClick();
        }

        /// <summary>
        /// Does nothing until the view is loaded. After binding, the action is cleared so it is
        /// bound only once.
        /// </summary>
        private void InnerSetOnClick()
        {
            if (_clickAction == null)
                return;

            if (!IsLoaded)
                return;

            _view.ItemBtn.SetClick(_clickAction);
            _clickAction = null;
        }

        /// <summary>
        /// The flag is kept even before loading; InnerSetRedDot shows it once the view exists, and
        /// Inited applies it again.
        /// </summary>
        public void SetRedDot(bool value)
        {
            _isRedDot = value;
            InnerSetRedDot();
        }

        private void InnerSetRedDot()
        {
            if (!IsLoaded)
                return;

            _view.SetRedDot(_isRedDot);
        }

        protected override void AddListeners()
        {
            _eventGroup.AddListener<EquipInfoUpdateEvent>(OnHandleEventMessage);
        }

        /// <summary>
        /// Filters the shared update event down to this widget's guid; updates for other equipment
        /// are ignored.
        /// </summary>
        private void OnHandleEventMessage(IEventMessage message)
        {
            EquipInfoUpdateEvent Event = message as EquipInfoUpdateEvent;

            if (Event != null && Event.EquipGuid == _guid)
            {
                RefreshEquipInfo();
            }
        }
    }
}
