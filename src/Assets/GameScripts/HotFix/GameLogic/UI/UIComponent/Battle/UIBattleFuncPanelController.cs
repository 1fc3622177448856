/*
 * Drives the battle function panel: the speed toggle, the ad button that unlocks triple speed with
 * its countdown label, and a text summary of damage-type modifiers plus endless build info. Inited
 * wires the buttons and refreshes everything once; after that, events trigger the refreshes. One
 * shared repeat timer in _timer ticks UpdateCountDown until the stored triple-speed timestamp
 * passes, then removes itself. OnUnload also removes it.
 */
using System.Collections.Generic;
using GameScripts;
using static GameScripts.EventDefines.EndlessEventDefine;
using static GameScripts.EventDefines.GameEventDefine;
using GameScripts.GameFunc;
using UI;
using UniFramework.Event;
using UniFramework.Utility;
using UnityEngine;

public class UIBattleFuncPanelController : UIWidgetController
{
    public UIBattleFuncPanelController(List<object> arguments) : base(arguments)
    {
    }


    private UIBattleFuncPanelView _view;
    private UniTimer _timer;

    /// <summary>
    /// Ad id passed to PlayAdv for the triple-speed ad.
    /// </summary>
    private const int ADV_ID = 12;

    protected override void Init()
    {
        base.Init();
        _prefabPath = "UIBattleFuncPanel";
    }

    protected override void Inited()
    {
        base.Inited();
        _view = _viewObj.GetComponent<UIBattleFuncPanelView>();
        _view.TimeScaleBtn.SetClick(OnTimeScaleBtnClick);
        _view.AdWatchBtn.SetClick(OnAdTripleSpeedBtnClick);
        _view.AdWatchBtn.SetString("观看广告开启三倍速");
        // Runs before UpdateBattleTimeScale, so the later call can hide the ad button again while
        // triple speed is already active.
        UpdateTimeScaleBtnState();

        UpdateBattleTimeScale();
        UpdateBattleInfo();
        // Cleared after UpdateBattleTimeScale may have started the countdown. CreateTimer then
        // refills it at once, or removes the timer if triple speed has already expired.
        _view.TripleCountDownLabel.text = "";
        CreateTimer();
    }

    /// <summary>
    /// Formats the remaining triple-speed time as minutes and seconds, e.g. 125 s left gives 02:05.
    /// Minutes are not wrapped into hours, so 3725 s gives 62:05. Once the stored timestamp is at
    /// or before now, the timer removes itself and clears the label.
    /// </summary>
    private void UpdateCountDown()
    {
        long timeStamp = GameBase.Locator.DataManager.GetTimestampValue((int)GameScripts.Enum.TIMESTAMP_TYPE.TripleSpeed);
        long curTimeStamp = GameUtils.GetUnixTimestamp();
        if (timeStamp <= curTimeStamp)
        {
            RemoveTimer();
            return;
        }

        long leftTime = timeStamp - curTimeStamp;
        long leftMinutes = leftTime / 60;
        long leftSeconds = leftTime % 60;
        _view.TripleCountDownLabel.text = $"三倍速倒计时:{leftMinutes:D2}:{leftSeconds:D2}";
    }

    private void UpdateTimeScaleBtnState()
    {
        bool isOpen = CommonFunc.GetIsFuncOpen((int)GameScripts.Enum.FUNCTION.BattleSpeed);
        _view.TimeScaleBtn.gameObject.SetActive(isOpen);
        _view.AdWatchBtn.gameObject.SetActive(isOpen);
    }

    private void OnTimeScaleBtnClick()
    {
        GameBase.Locator.PlayerConfigManager.OnBattleTimeSwitch();
        UpdateBattleTimeScale();
    }

    private void OnAdTripleSpeedBtnClick()
    {
        // The panel does not change here; it refreshes when StartTripleSpeedEvent arrives.
        GameBase.Locator.AdvManager.PlayAdv(ADV_ID);
    }

    private void UpdateBattleTimeScale()
    {
        bool isOpen = CommonFunc.GetIsFuncOpen((int)GameScripts.Enum.FUNCTION.BattleSpeed);
        _view.SetTimeScaleText(GameBase.Locator.PlayerConfigManager.GetBattleTimeScale());
        bool isTripleSpeedValid = GameBase.Locator.DataManager.GetIsTripleSpeedValid();
        // The ad button shows only when the speed function is open and triple speed is not already
        // active.
        _view.AdWatchBtn.gameObject.SetActive(isOpen && !isTripleSpeedValid);

        // EndTripleSpeedEvent also leads here but does not stop the timer; the countdown stops
        // itself once its timestamp has passed.
        if (isTripleSpeedValid)
        {
            CreateTimer();
        }
    }

    private void UpdateBattleInfo()
    {
        string infoStr = "";
        // BattleAgent may be null, in which case no damage lines are added.
        Dictionary<int, float> dic = GameBase.Locator.BattleManager.BattleAgent?.GetDamageTypeRateDic();
        if (dic != null)
        {
            foreach (KeyValuePair<int, float> keyValuePair in dic)
            {
                // Rates near 1 mean no change and produce no line.
                if (Mathf.Approximately(keyValuePair.Value, 1f))
                {
                    continue;
                }

                if (keyValuePair.Value > 1f)
                {
                    // An increase is floored, e.g. a rate of 1.25 gives 25%.
                    string percent = Mathf.FloorToInt((keyValuePair.Value - 1) * 100).ToString() + "%";
                    infoStr +=
                        $"<color=#00E114>怪物受到{TowerFunc.GetDamageTypeDes(keyValuePair.Key)}伤害增加: {percent}</color>\n";
                }
                else
                {
                    // A decrease is rounded, e.g. a rate of 0.7 gives 30%.
                    string percent = Mathf.Round((1f - keyValuePair.Value) * 100).ToString() + "%";
                    infoStr +=
                        $"<color=#C31400>怪物受到{TowerFunc.GetDamageTypeDes(keyValuePair.Key)}伤害减少: {percent}</color>\n";
                }
            }
        }

        if (GameBase.Locator.GameManager.IsEndlessMode)
        {
            string buildInfo = GameBase.Locator.BattleManager.EndlessBattleAgent?.GetTowerBuildInfoText();
            // Appending a null string leaves infoStr unchanged.
            infoStr += buildInfo;
        }

        _view.SetBattleInfo(infoStr);
    }

    private void CreateTimer()
    {
        // Creates at most one timer; repeated calls only refresh the label.
        if (_timer == null)
        {
            _timer = GameBase.Locator.TimerManager.CreateRepeatTimer(0f, 1f, UpdateCountDown);
        }

        // Runs immediately so the label is filled without waiting for the first tick.
        UpdateCountDown();
    }

    private void RemoveTimer()
    {
        if (_timer != null)
        {
            GameBase.Locator.TimerManager.RemoveTimer(_timer);
            _timer = null;
        }

        _view.TripleCountDownLabel.text = "";
    }

    protected override void OnUnload()
    {
        base.OnUnload();
        // Stops the repeat timer so it no longer calls into this controller's view after unload.
        RemoveTimer();
    }

    protected override void AddListeners()
    {
        _eventGroup.AddListener<EndlessInfoLabelUpdateEvent>(OnHandleEventMessage);
        _eventGroup.AddListener<StartTripleSpeedEvent>(OnHandleEventMessage);
        _eventGroup.AddListener<EndTripleSpeedEvent>(OnHandleEventMessage);
    }

    private void OnHandleEventMessage(IEventMessage message)
    {
        if (message is EndlessInfoLabelUpdateEvent)
        {
            UpdateBattleInfo();
            return;
        }

        if (message is StartTripleSpeedEvent)
        {
            UpdateBattleTimeScale();
            return;
        }

        if (message is EndTripleSpeedEvent)
        {
            UpdateBattleTimeScale();
        }
    }
}
