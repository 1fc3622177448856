/*
 * One choice card in the endless selection window, built from an entry id and an optional sub
 * entry id. On init it reads both ids and sets the card background, the tower icon, a buff overlay
 * icon and up to two description lines from the entry config. A click sends the entry, then the
 * sub entry, to the endless battle agent; with no agent it only closes the selection window.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts.GameAgent;
using GameScripts.GameFunc;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GameScripts.UI.UIEndless
{
    public class UIEndlessSelectCellController : UIWidgetController
    {
        private UIEndlessSelectCellView _view;
        private int _entryId;
        /// <summary>
        /// Stays 0 when no second argument is given; each use checks for a value above 0.
        /// </summary>
        private int _subEntryId;

        public UIEndlessSelectCellController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIEndlessSelectCell";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIEndlessSelectCellView>();
            _view.Button.SetClick(OnClick);
            _entryId = (int)_arguments[0];
            if (_arguments.Count > 1)
            {
                _subEntryId = (int)_arguments[1];
            }

            UpdateIcon();
            UpdateIconMask();
            UpdateDes();
        }

        private void UpdateDes()
        {
            // With a sub entry, its text goes on the first line and the main entry on the second;
            // otherwise the second line is blank.
            if (_subEntryId > 0)
            {
                _view.DesText1.text = EndlessFunc.GetEntryDes(_subEntryId);
                _view.DesText2.text = EndlessFunc.GetEntryDes(_entryId);
            }
            else
            {
                _view.DesText1.text = EndlessFunc.GetEntryDes(_entryId);
                _view.DesText2.text = "";
            }
        }

        private void UpdateIcon()
        {
            var data = Locator.ConfigManager.GetEndlessEntry(_entryId);
            _view.SetBg(data.Quality);
            // TowerType 0 means the icon comes from the effect: a Tower effect with EffectValue 3
            // gives "T3", and any other effect gives the transparent sprite. A non-zero TowerType
            // gives "T" plus that type.
            if (data.TowerType == 0)
            {
                if (data.EffectType == (int)GameScripts.Enum.ENDLESS_ENTRY_TYPE.Tower)
                {
                    _view.Icon.SpriteName = "T" + data.EffectValue.ToString();
                }
                else
                {
                    _view.Icon.SpriteName = "transparent";
                }
            }
            else
            {
                _view.Icon.SpriteName = "T" + data.TowerType.ToString();
            }
        }

        private void UpdateIconMask()
        {
            var data = Locator.ConfigManager.GetEndlessEntry(_entryId);
            // Overlay sprite is picked by effect type; types not listed get the transparent
            // sprite.
            if (data.EffectType == (int)GameScripts.Enum.ENDLESS_ENTRY_TYPE.CoreHpRecover)
            {
                _view.IconMask.SpriteName = "BUFF_jdhp";
            }
            else if (data.EffectType == (int)GameScripts.Enum.ENDLESS_ENTRY_TYPE.TowerCritDamage)
            {
                _view.IconMask.SpriteName = "BUFF_bjsh";
            }
            else if (data.EffectType == (int)GameScripts.Enum.ENDLESS_ENTRY_TYPE.TowerCritRate)
            {
                _view.IconMask.SpriteName = "BUFF_bjgl";
            }
            else if (data.EffectType == (int)GameScripts.Enum.ENDLESS_ENTRY_TYPE.TowerDamageIncrease)
            {
                _view.IconMask.SpriteName = "BUFF_sh";
            }
            else if (data.EffectType == (int)GameScripts.Enum.ENDLESS_ENTRY_TYPE.TowerHitDecrease)
            {
                _view.IconMask.SpriteName = "BUFF_shjm";
            }
            else if (data.EffectType == (int)GameScripts.Enum.ENDLESS_ENTRY_TYPE.TowerHpIncrease)
            {
                _view.IconMask.SpriteName = "BUFF_hp";
            }
            else
            {
                _view.IconMask.SpriteName = "transparent";
            }
        }

        private void OnClick()
        {
            // Without an agent the choice cannot be applied, so the window is simply closed.
            if (Locator.BattleManager.EndlessBattleAgent == null)
            {
                CloseSelectWindow();
                return;
            }

            // Main entry is selected before the sub entry.
            Locator.BattleManager.EndlessBattleAgent?.SelectEntry(_entryId);
            if (_subEntryId > 0)
            {
                Locator.BattleManager.EndlessBattleAgent?.SelectEntry(_subEntryId);
            }
        }

        private void CloseSelectWindow()
        {
            Locator.UIManager.CloseWindow(WINDOWSIGN.ENDLESS_SELECT);
        }
    }
}
