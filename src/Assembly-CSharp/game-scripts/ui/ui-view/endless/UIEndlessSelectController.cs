/*
 * Shows a pick-one window of endless entries, with one cell per id in the list passed as argument
 * 0. An optional list in argument 1 supplies sub entries paired with the cells by index. Opening
 * pauses the time scale and sends an entry stop event; unloading restores the battle time scale
 * and sends the resume event. A select event closes the window, and a refresh event swaps in new
 * lists and rebuilds the cells. The ad button can be used once per window instance.
 */
using System.Collections.Generic;
using GameBase;
using static GameScripts.EventDefines.EndlessEventDefine;
using UI;
using UniFramework.Event;
using UniFramework.Machine;
using UniFramework.Utility;
using UnityEngine.Events;

namespace GameScripts.UI.UIEndless
{
    public class UIEndlessSelectController : UILayerController
    {
        private UIEndlessSelectView _view;
        private List<int> _entryIdList;
        private List<int> _subEntryIdList;
        /// <summary>
        /// Per-instance flag, so each newly opened window allows one more ad.
        /// </summary>
        private bool _isAdWatched;
        private const int ADV_ID = 9;

        public UIEndlessSelectController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIEndlessSelectView";
        }

        public override void OnOpen()
        {
            _view = _viewObj.GetComponent<UIEndlessSelectView>();
            _view.InitView();
            UpdateArguments(null);
            UpdateCell();
            _view.AdWatchBtn.SetClick(OnAdWatchClick);
            Locator.GameManager.StopTimeScale();
            EndlessEntryStopEvent.SendEventMessage();
        }

        private void UpdateArguments(List<object> data)
        {
            // Null keeps the current arguments, as on open; a refresh passes new lists that
            // replace them.
            if (data != null)
            {
                _arguments = data;
            }

            _entryIdList = (List<int>)_arguments[0];
            _subEntryIdList = null;
            if (_arguments.Count > 1)
            {
                _subEntryIdList = (List<int>)_arguments[1];
            }
        }

        private void UpdateCell()
        {
            // Old cells are cleared first so that a refresh does not add to them.
            RemoveAllWidget();
            for (int i = 0; i < _entryIdList.Count; i++)
            {
                List<object> arguments = new List<object>() { _entryIdList[i] };
                // Sub ids pair by index; a shorter list leaves later cells without one, e.g.
                // entries [4,7,9] with subs [2] give cells [4,2], [7] and [9].
                if (_subEntryIdList != null && _subEntryIdList.Count > i)
                {
                    arguments.Add(_subEntryIdList[i]);
                }

                UIEndlessSelectCellController controller =
                    new UIEndlessSelectCellController(arguments);
                controller.Root = _view.CellRoot;
                AddWidget(controller);
            }
        }

        public static UIEndlessSelectController CreateWindow(List<object> arguments)
        {
            return new UIEndlessSelectController(arguments);
        }

        private void OnAdWatchClick()
        {
            if (_isAdWatched)
            {
                return;
            }

            Locator.AdvManager.PlayAdv(ADV_ID);
            // Flag and grey state are set right after PlayAdv is called, with no check on how the
            // ad ends.
            _isAdWatched = true;
            _view.AdWatchBtn.SetGray(true);
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            _eventGroup.AddListener<EndlessEntrySelectEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<EndlessEntryRefreshEvent>(OnHandleEventMessage);
        }

        protected override void OnUnload()
        {
            base.OnUnload();
            // Undoes the pause and the stop event from OnOpen, in the same order.
            Locator.GameManager.SetBattleTimeScale();
            EndlessEntryResumeEvent.SendEventMessage();
        }

        protected void OnHandleEventMessage(IEventMessage message)
        {
            if (message is EndlessEntrySelectEvent)
            {
                CloseSelf();
            }
            else if (message is EndlessEntryRefreshEvent receiveMessage)
            {
                UpdateArguments(receiveMessage.Data);
                UpdateCell();
            }
        }
    }
}
