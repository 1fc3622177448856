/*
 * Displays one treasure collection cell and lets the player activate it. Inited reads the
 * collection id from arguments[0], loads its config, sets the icon, works out _state and draws the
 * cell. It then records a red dot position and registers the cell with RedDotManager under
 * "Treasure" and the id. A click only asks DataManager to activate the collection; the cell
 * redraws when a TreasureCollectionUnlockEvent arrives and recomputes _state.
 */
using cfg;
using static GameScripts.EventDefines.GameEventDefine;
using TMPro;
using UI;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.Events;

namespace GameScripts.UI.UICollection
{
    public class UICollectionItemController : UIWidgetController
    {
        /// <summary>
        /// 0 means not activatable, 1 means it can be activated, 2 means active. UpdateState sets
        /// the value, and each display method branches on it.
        /// </summary>
        private int _state;
        
        private UICollectionItemView _view;
        private int _collectionId;
        private TreasureCollection _treasureCollection;

        public UICollectionItemController(GameObject gameObject, System.Collections.Generic.List<object> arguments) : base(gameObject, arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UICollectItemCell";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UICollectionItemView>();
            _collectionId = (int)_arguments[0];
            _treasureCollection = GameBase.Locator.ConfigManager.GetTreasureCollection(_collectionId);
            _view.Btn.SetClick(OnBtnClick);
            UpdateIcon();
            UpdateState();
            UpdateDisplay();

            RecordRedDotRoot("Treasure", _collectionId.ToString(), _view.transform,
                new Vector2(74f, -80f));
            GameBase.Locator.RedDotManager.Register("Treasure", _collectionId.ToString(), this);
        }

        private void UpdateIcon()
        {
            var item = GameBase.Locator.ConfigManager.GetItem((int)GameScripts.Enum.ITEM_TYPE.TreasureCollection, _collectionId);
            _view.IconImg.SpriteName = item.Icon;
        }

        private void UpdateState()
        {
            var isActive = GameBase.Locator.DataManager.GetTreasureCollectionIsActive(_collectionId);
            var isEnableActive = GameBase.Locator.DataManager.GetTreasureCollectionIsEnableActive(_collectionId);
            
            // Active is checked first, so a collection that is both active and activatable shows
            // as state 2.
            if (isActive)
            {
                _state = 2;
                return;
            }

            if (isEnableActive)
            {
                _state = 1;
                return;
            }
            
            _state = 0;
        }

        private void UpdateDisplay()
        {
            UpdateImg();
            UpdateName();
            UpdateDes();
        }
        
        private void UpdateImg()
        {
            // Both images stay gray in states 0 and 1.
            var isGray = _state != 2;
            _view.BgImg.IsGray = isGray;
            _view.IconImg.IsGray = isGray;
        }

        private void UpdateDes()
        {
            switch (_state)
            {
                case 0:
                    SetStateUnActive();
                    break;
                case 1:
                    SetStateEnableActive();
                    break;
                case 2:
                    SetStateActive();
                    break;
            }
        }

        private void OnBtnClick()
        {
            // Clicks in states 0 and 2 do nothing.
            if (_state != 1) return;
            
            GameBase.Locator.DataManager.ActiveTreasureCollectionOperation(_collectionId);
        }

        private void UpdateName()
        {
            if (_state == 2)
            {
                _view.NameLabel.text = _treasureCollection.Name;
            }
            else
            {
                // The real name stays hidden until the collection is active.
                _view.NameLabel.text = "???";
            }
        }

        private void SetStateUnActive()
        {
            _view.DesLabel.text = "<color=#5F5F5F>未激活</color>";
        }
        
        private void SetStateEnableActive()
        {
            _view.DesLabel.text = "<color=#11FF00>点击激活</color>";
        }

        private void SetStateActive()
        {
            string des = "";
            var attribute = _treasureCollection.Attribute;
            var count = attribute.Count;
            // Puts a tab between attribute descriptions but none after the last one. An empty
            // attribute list leaves the label empty.
            for (int i = 0; i < count; i++)
            {
                // ItemId is treated as the attribute type and Count as its value.
                var attributeDes = GameScripts.GameFunc.CommonFunc.GetAttributeDes((Enum.ATTRIBUTE_TYPE)attribute[i].ItemId, attribute[i].Count);
                des += attributeDes;
                if(i != count - 1)
                {
                    des += "\t";
                }
            }

            _view.DesLabel.text = des;
        }
        
        protected override void AddListeners()
        {
            _eventGroup.AddListener<TreasureCollectionUnlockEvent>(OnHandleEventMessage);
        }
        
        private void OnHandleEventMessage(IEventMessage message)
        {
            // Every unlock event refreshes this cell, whichever collection it concerns, because
            // the state is read again from DataManager.
            if(message is TreasureCollectionUnlockEvent)
            {
                UpdateState();
                UpdateDisplay();
            }
        }
    }
}
