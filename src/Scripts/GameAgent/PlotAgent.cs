/*
 * Represents one build slot on the map. A click is routed by the slot's state from DataManager to
 * a foundation confirm dialog, the build-tower window or the tower menu. CreateFoundation swaps
 * the visual, plays an effect and runs a two-second progress bar, and clicks are ignored while
 * _isBuilding is set. When the bar finishes, it sends BuildFoundationFinishEvent and clears the
 * timer and bar, which OnUnload also clears.
 */
using System.Collections.Generic;
using UnityEngine;
using UniFramework.Utility;
using GameScripts.Enum;
using GameScripts.EventDefines;
using GameScripts.GameActor;

namespace GameScripts.GameAgent
{

public class PlotAgent : BaseAgent
{
    private int              _index;
    private TowerAgent       _towerAgent;
    private FoundationProgressUIActor _progressActor;
    
    /// <summary>
    /// Screen-space offset placing the bar 35 units below the slot.
    /// </summary>
    private Vector3         _progressActorOffset = new Vector3(0, -35, 0);
    
    private UniTimer         _timer;
    private bool             _isBuilding;
    
    public int Index
    {
        get => _index;
        set => _index = value;
    }

    protected override BaseActor GetActor()
    {
        return new PlotActor();
    }

    public void SetFoundation()
    {
        (Actor as PlotActor).SetFoundation();
    }

    public void CreateFoundation()
    {
        SetFoundation();
        PlayUpgradeEffect();
        LoadProgress();
    }

    /// <summary>
    /// Each timer tick subtracts Time.deltaTime from duration; progress is (2 - duration) / 2, so
    /// 1.5 seconds left shows 0.25.
    /// </summary>
    private void LoadProgress()
    {
        _isBuilding = true;
        _progressActor = new FoundationProgressUIActor();
        _progressActor.Position = GameUtils.WorldToScreenPoint(GameBase.Locator.UIManager.BattleUICanvasRect, Actor.Transform.position) + _progressActorOffset;
        float duration = 2f;
        _timer = GameBase.Locator.TimerManager.CreateDurationTimer(0f, duration, () =>
        {
            duration                 -= Time.deltaTime;
            _progressActor.SetProgress((2f - duration) / 2f);
            if (duration <= 0f)
            {
                // Sends the event first, then frees the timer and bar, and only then accepts
                // clicks again.
                GameEventDefine.BuildFoundationFinishEvent.SendEventMessage();
                ClearTimer();
                ClearUIActor();
                _isBuilding = false;
            }
        });
    }

    /// <summary>
    /// Every click is swallowed while a foundation is still building.
    /// </summary>
    public void ClickInvoke()
    {
        if (_isBuilding)
        {
            Debug.Log("正在建造");
            return;
        }

        var plotState = GameBase.Locator.DataManager.GetPlotState(_index);
        if (plotState == PLOT_STATE.FOUNDATION)//塔建造
        {
            BuildTower();
        }else if(plotState == PLOT_STATE.EMPTY)//地基建造
        {
            OnEmptyClick();
        }
        else if (plotState == PLOT_STATE.TOWER) // 塔菜单
        {
            OnTowerClick();
        }
    }

    private void OnEmptyClick()
    {
        bool isAnyFoundation = GameBase.Locator.DataManager.GetIsAnyOneFoundation();
        bool isAnyTower      = GameBase.Locator.DataManager.GetIsAnyOneTower();
        // Returns when a foundation already exists and no tower does.
        if (isAnyFoundation && isAnyTower == false) return; // 只能拆一次塔，只能造一次地基

        int count = GameBase.Locator.DataManager.GetFoundationCount();
        // Cost comes from the next foundation level (count + 1), and only its first cost item is
        // shown; a missing config or empty cost ends the click.
        cfg.Foundation foundation  = GameBase.Locator.ConfigManager.GetFoundation(count + 1);
        if (foundation == null || foundation.Cost.Count <= 0) return;

        cfg.TypeItemValue item  = foundation.Cost[0];
        cfg.Item          itemConfig  = GameBase.Locator.ConfigManager.GetItem(item.Type, item.ItemId);
        int               ownedCount = GameBase.Locator.DataManager.GetItemValueCount(item.ItemId);
        string            msg    = $"确定是否要建造地基？\n <size=26>需要{itemConfig.Name} {item.Count}个(拥有{ownedCount}个)）</size>";
        // The confirm window receives the message and BuildFoundation as its confirm action.
        GameBase.Locator.UIManager.OpenWindow(global::UI.WINDOWSIGN.CONFIRM, new List<object> { msg, new System.Action(BuildFoundation) });
    }

    private void BuildTower()
    {
        GameBase.Locator.UIManager.OpenWindow(global::UI.WINDOWSIGN.BUILD_TOWER, new List<object> { _index });
    }

    private void OnTowerClick()
    {
        GameBase.Locator.UIManager.OpenWindow(global::UI.WINDOWSIGN.TOWER_OPERATION, new List<object> { _index });
    }
    
    private void BuildFoundation()
    {
        GameBase.Locator.DataManager.BuildFoundationOperation(_index);
    }


    private void ClearTimer()
    {
        if(_timer==null)return;
        GameBase.Locator.TimerManager.RemoveTimer(_timer);
        _timer = null;
    }

    private void ClearUIActor()
    {
        if(_progressActor==null)return;
        _progressActor.Dispose();
        _progressActor = null;
    }
    
    private void PlayUpgradeEffect()
    {
        EffectActor actor = new EffectActor("foundationUpgradeEffectPrefab");
        actor.Parent   = Actor.Transform;
        actor.Position = new Vector3(0f, 0.21f, 0f);
    }

    public override void OnUnload()
    {
        ClearTimer();
        ClearUIActor();
    }
}
}
