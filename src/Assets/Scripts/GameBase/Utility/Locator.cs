/*
 * Holds one shared reference to each game-wide manager: setup code hands each manager in through a
 * Provide overload, and any other code reads it back through the matching static property.
 * Everything here is static, so no instance of the class is needed to reach a manager, and every
 * caller sees the same references. Nothing enforces an order: a property returns null until its
 * Provide call has run, so readers must run after setup. A second Provide for the same type
 * silently replaces the earlier reference.
 */
using GameBase.Notice;
using GameScripts;

namespace GameBase
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal and only code in the same
    /// assembly can register or look up managers here.
    /// </summary>
    class Locator : Singleton<Locator>
    {
        #region Provide

        /// <summary>
        /// The compiler picks each overload by the compile-time type of the argument. A bare null
        /// literal matches several overloads and will not compile, so clearing an entry needs a
        /// typed null such as (GameManager)null.
        /// </summary>
        public static void Provide(GameManager gameManager)
        {
            _gameManager = gameManager;
        }
        
        /// <summary>
        /// Calling this again with another instance overwrites the stored one; the previous
        /// instance is neither disposed nor notified here.
        /// </summary>
        public static void Provide(UIManager uiManager)
        {
            _uiManager = uiManager;
        }

        public static void Provide(ResourceManager resourceManager)
        {
            _resourceManager = resourceManager;
        }

        public static void Provide(ConfigManager configManager)
        {
            _configManager = configManager;
        }

        public static void Provide(ClickManager clickManager)
        {
            _clickManager = clickManager;
        }
    
        public static void Provide(DataManager dataManager)
        {
            _dataManager = dataManager;
        }
    
        public static void Provide(TimerManager timerManager)
        {
            _timerManager = timerManager;
        }

        public static void Provide(BattleManager battleManager)
        {
            _battleManager = battleManager;
        }

        public static void Provide(NoticeManager noticeManager)
        {
            _noticeManager = noticeManager;
        }

        public static void Provide(DataSaveManager dataSaveManager)
        {
            _dataSaveManager = dataSaveManager;
        }

        public static void Provide(RedDotManager redDotManager)
        {
            _redDotManager = redDotManager;
        }
    
        public static void Provide(PlayerConfigManager playerConfigManager)
        {
            _playerConfigManager = playerConfigManager;
        }

        public static void Provide(GameObjectPool gameObjectPool)
        {
            _gameObjectPool = gameObjectPool;
        }

        public static void Provide(TickManager tickManager)
        {
            _tickManager = tickManager;
        }

        public static void Provide(TaskManager taskManager)
        {
            _taskManager = taskManager;
        }

        public static void Provide(AudioManager audioManager)
        {
            _audioManager = audioManager;
        }

        public static void Provide(AdvManager advManager)
        {
            _advManager = advManager;
        }
        #endregion


        #region Access
        /// <summary>
        /// These getters only read the static fields and never create, search for or check a
        /// manager. A caller gets null if the matching Provide has not run yet or was given null.
        /// </summary>
        public static UIManager UIManager => _uiManager;

        public static GameManager GameManager => _gameManager;

        public static ResourceManager ResourceManager => _resourceManager;

        public static ConfigManager ConfigManager => _configManager;

        public static ClickManager ClickManager => _clickManager;
    
        public static DataManager DataManager => _dataManager;

        public static TimerManager TimerManager => _timerManager;
    
        public static BattleManager BattleManager => _battleManager;
    
        public static NoticeManager NoticeManager => _noticeManager;

        public static DataSaveManager DataSaveManager => _dataSaveManager;

        public static RedDotManager RedDotManager => _redDotManager;
    
        public static PlayerConfigManager PlayerConfigManager => _playerConfigManager;

        public static GameObjectPool GameObjectPool => _gameObjectPool;

        public static TickManager TickManager => _tickManager;

        public static TaskManager TaskManager => _taskManager;

        public static AudioManager AudioManager => _audioManager;
        public static AdvManager AdvManager => _advManager;
        #endregion
        
        /// <summary>
        /// Static fields are shared across the whole application domain and are not reset when a
        /// scene changes, so a manager provided once stays reachable until it is replaced.
        /// </summary>
        private static GameManager _gameManager = null;
        
        private static UIManager _uiManager = null;

        private static ResourceManager _resourceManager = null;
    
        private static ConfigManager _configManager = null;
    
        private static ClickManager _clickManager = null;

        private static DataManager _dataManager = null;

        private static TimerManager _timerManager = null;
    
        private static BattleManager _battleManager = null;

        private static NoticeManager _noticeManager = null;

        private static DataSaveManager _dataSaveManager = null;

        private static RedDotManager _redDotManager = null;

        private static PlayerConfigManager _playerConfigManager = null;

        private static GameObjectPool _gameObjectPool = null;

        private static TickManager _tickManager = null;

        private static TaskManager _taskManager = null;

        private static AudioManager _audioManager = null;
        private static AdvManager _advManager = null;
    }
}
