/*
 * Queues short toast notices and shows them one at a time through UINoticeItemController items,
 * driven by Update each frame. Init must run first, since both collections are created there. Each
 * Update first advances the items on screen and disposes the dead ones. Then, once the 0.5 s
 * interval has run out, it dequeues one notice, builds its text and places a new item under the UI
 * manager's NoticeRoot. A notice's text is produced when it is shown, not when it is queued.
 */
using System.Collections.Generic;
using GameScripts.GameData;
using GameScripts.UI.UINotice;

namespace GameBase.Notice
{
    public class NoticeManager
    {
        private Queue<INotice> _noticeQueue;

        private List<UINoticeItemController> _noticeItems;

        private const float NoticeInterval = 0.5f;
        /// <summary>
        /// Time left before the next queued notice may be shown; it counts down in Update.
        /// </summary>
        private float _intervalTime;

        public void Init()
        {
            _noticeQueue = new Queue<INotice>();
            _noticeItems = new List<UINoticeItemController>();
        }

        private void AddNotice(INotice notice)
        {
            _noticeQueue.Enqueue(notice);
        }

        public void OnNotice(string value)
        {
            AddNotice(new NormalNotice(value));
        }
        
        public void OnGainItem(int type, int itemId, int count)
        {
            AddNotice(new GainItemNotice(type,itemId,count));
        }
        
        public void OnPlayerLevelUp(int level)
        {
            AddNotice(new PlayerLevelNotice(level));
        }
        
        /// <summary>
        /// Must be called every frame with that frame's elapsed seconds, or active items stop
        /// advancing and the queue stops draining.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (_noticeItems.Count > 0)
            {
                // Dead items are gathered first, because removing from _noticeItems while
                // enumerating it would throw InvalidOperationException.
                var removeList = new List<UINoticeItemController>();
                foreach (var item in _noticeItems)
                {
                    item.Update(deltaTime);
                    if (item.IsDead)
                    {
                        removeList.Add(item);
                    }
                }

                foreach (var item in removeList)
                {
                    item.Dispose();
                    _noticeItems.Remove(item);
                }
            }
            
            if(_intervalTime > 0)
            {
                _intervalTime -= deltaTime;
                // A frame that counts down never dequeues, even if the countdown reaches zero, so
                // notices appear about every 0.5 s plus one frame.
                return;
            }
            
            if(_noticeQueue.Count > 0)
            {
                // Resetting the interval here spaces out the next notice, e.g. at 60 fps roughly
                // 31 frames later.
                _intervalTime = NoticeInterval;
                var notice = _noticeQueue.Dequeue();
                var content = notice.GetNoticeContent();
                
                List<object> param = new List<object>();
                // The text is passed as the first element of the controller's object parameter
                // list.
                param.Add(content);
                
                var noticeItem = new UINoticeItemController(param);
                noticeItem.Root = Locator.UIManager.NoticeRoot;
                _noticeItems.Add(noticeItem);
            }
        }
    }
    
    public class NormalNotice : INotice
    {
        private string _value;
        
        public NormalNotice(string value)
        {
            _value = value;
        }
        
        public string GetNoticeContent()
        {
            return _value;
        }
    }
    
    public class GainItemNotice : INotice
    {
        private int _type;
        private int _itemId;
        private int _count;
        
        public GainItemNotice(int type, int itemId, int count)
        {
            _type = type;
            _itemId = itemId;
            _count = count;
        }
        
        public string GetNoticeContent()
        {
            // The item is looked up when the notice is shown, and its Name is read directly, so
            // the type and id must exist in the config.
            var item = Locator.ConfigManager.GetItem(_type, _itemId);
            return $"获得物品{item.Name}x{_count}";
        }
    }
    
    public class PlayerLevelNotice : INotice
    {
        private int _level;
        
        public PlayerLevelNotice(int level)
        {
            _level = level;
        }
        
        public string GetNoticeContent()
        {
            return $"玩家等级提升至{_level}级";
        }
    }
}
