/*
 * Acts as the Unity entry component: on Start it registers one instance of each service with
 * Locator, survives scene loads, initializes the services, builds the battle field and opens the
 * main window. Each frame it drives the services' Update methods in a fixed order, then updates
 * the active field. A flag picks between its two field agents, so BattleField follows endless
 * mode. It also scales the camera to the screen's aspect ratio and sets the global time scale.
 */
using UnityEngine;
using GameBase;
using GameScripts.EndlessGameAgent;
using GameScripts.EventDefines;
using GameScripts.GameActor;
using GameScripts.GameAgent;
using GameScripts.UI;
using GameScripts.UI.UICollection;
using UI;
using UniFramework.Event;

namespace GameScripts
{
    public class GameManager : MonoBehaviour
    {
        private BattleFieldAgent _battleField;
        private EndlessFieldAgent _endlessField;
        private bool _isEndlessMode = false;

        /// <summary>
        /// While the flag is set the endless agent is returned as a BattleFieldAgent, so Update and
        /// the root getters follow the mode without checking it.
        /// </summary>
        public BattleFieldAgent BattleField
        {
            get
            {
                if (!_isEndlessMode)
                {
                    return _battleField;
                }

                return _endlessField;
            }
        }

        public bool IsEndlessMode => _isEndlessMode;
        
        private float _screenScale = 1;
        public float ScreenScale => _screenScale;

        // Start is called before the first frame update
        void Start()
        {
            // All services are provided before LaunchGame, whose Init calls reach them through
            // Locator.
            Locator.Provide(this);
            Locator.Provide(new UIManager());
            Locator.Provide(new ResourceManager());
            Locator.Provide(new ConfigManager());
            Locator.Provide(new ClickManager());
            Locator.Provide(new DataManager());
            Locator.Provide(new TimerManager());
            Locator.Provide(new BattleManager());
            Locator.Provide(new GameBase.Notice.NoticeManager());
            Locator.Provide(new DataSaveManager());
            Locator.Provide(new GameObjectPool());
            Locator.Provide(new RedDotManager());
            Locator.Provide(new PlayerConfigManager());
            Locator.Provide(new TickManager());
            Locator.Provide(new TaskManager());
            Locator.Provide(new AudioManager());
            Locator.Provide(new AdvManager());
            
            GameObject.DontDestroyOnLoad(gameObject);

            LaunchGame();
        }


        // Update is called once per frame
        void Update()
        {
            // Time.deltaTime already includes Time.timeScale, so after StopTimeScale every manager
            // below receives 0.
            float deltaTime = Time.deltaTime;
            //处理点击
            Locator.ClickManager.Update();
            
            Locator.TickManager.Update();
            
            //计时器
            Locator.TimerManager.Update(deltaTime);
            
            //关卡逻辑
            Locator.BattleManager.Update(deltaTime);
            
            Locator.NoticeManager.Update(deltaTime);
            
            Locator.DataSaveManager.Update(deltaTime);
            
            Locator.RedDotManager.Update();

            BattleField?.Update(deltaTime);
        }

        private void LaunchGame()
        {
            InitCameraSize();

            Locator.GameObjectPool.Init();
            Locator.ConfigManager.Init();
            Locator.RedDotManager.Init();
            Locator.DataSaveManager.Init();
            Locator.DataManager.Init();
            Locator.NoticeManager.Init();
            Locator.TickManager.Init();
            Locator.AdvManager.Init();
            
            Locator.AudioManager.Init(GetComponent<AudioSource>());

            _battleField = new BattleFieldAgent();
            BattleField.CreateActor();

            Locator.UIManager.OpenWindow(WINDOWSIGN.MAIN);
        }
        
        private void InitCameraSize()
        {
            InitScreenScale();
            // This multiplies the current size rather than setting it, so a second call would
            // scale again.
            Camera.main.orthographicSize *= ScreenScale; //调整显示区域
            Debug.Log($"Screen.height:{Screen.height} orthographicSize:{Camera.main.orthographicSize}");
        }

        public void InitScreenScale()
        {
            // Example: a 1080 by 1920 screen gives 1920 / 1080 = 1.778, divided by 1440 / 640 =
            // 2.25 gives about 0.79; screens taller than 2.25 get a factor above 1.
            Vector2 designSize = new Vector2(640f, 1440f); // 本身设计 640 * 1440
            float designHeightRatio = designSize.y / designSize.x; // 设计宽高比
            float realHeightRatio = Screen.height / (float)Screen.width / designHeightRatio;
            _screenScale = realHeightRatio;
        }

        public Transform GetEnemyRoot()
        {
            // Expects the active field's Actor to be a BattleFieldActor, since the as cast yields
            // null otherwise; in endless mode this reads the endless actor.
            return (BattleField.Actor as BattleFieldActor).EnemyRoot;
        }
        
        public Transform GetTowerRoot()
        {
            return (BattleField.Actor as BattleFieldActor).TowerRoot;
        }

        public void SetBattleTimeScale()
        {
            Time.timeScale = Locator.PlayerConfigManager.GetBattleTimeScale();
        }
        
        public void SetNormalTimeScale()
        {
            Time.timeScale = 1;
        }

        public void StopTimeScale()
        {
            Time.timeScale = 0;
        }

        public void EnterEndless()
        {
            _isEndlessMode = true;
            // The battle field is hidden rather than disposed, so ExitEndless can show the same
            // agent again.
            _battleField.Hide();
            _endlessField = new EndlessFieldAgent();
            _endlessField.CreateActor();
        }
        
        public void ExitEndless()
        {
            _isEndlessMode = false;
            // The null check lets ExitEndless run even if endless mode was never entered.
            if (_endlessField != null)
            {
                _endlessField.Dispose();
                _endlessField = null;
            }
            _battleField.Show();
        }
    }
}
