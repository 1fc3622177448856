/*
 * GM debug panel. A toggle button shows or hides the GM root, and the other buttons call GM
 * helpers, save deletion, battle start or common-value changes. Several of them read the shared
 * input field, either as one integer or as a comma-separated list. Listeners on every child Button
 * are cleared and then registered again in Inited, so each button keeps only one handler.
 */
using System.Collections.Generic;
using GameScripts.GM;
using ToolBox.Serialization;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;
using static GameScripts.GM.GM;

public class UIDebugPanelController : UIWidgetController
{
    public UIDebugPanelController(List<object> arguments) : base(arguments)
    {
    }


    private UIDebugPanelView _view;

    protected override void Init()
    {
        base.Init();
        _prefabPath = "UIDebugPanel";
    }

    protected override void Inited()
    {
        base.Inited();

        _view = _viewObj.GetComponent<UIDebugPanelView>();
        // The GM root starts hidden on each init; ToggleBtn flips it.
        _view.GMPanelRoot.gameObject.SetActive(false);
        // 界面从对象池复用时，先清掉上一次注册的点击
        foreach (var button in _viewObj.GetComponentsInChildren<Button>(true))
        {
            button.onClick.RemoveAllListeners();
        }

        _view.ToggleBtn.onClick.AddListener(SetDebugPanelActive);
        _view.ClearSavingBtn.onClick.AddListener(OnClearSavingClick);
        _view.GainBtn.onClick.AddListener(OnGainClick);
        _view.GainEquipBtn.onClick.AddListener(OnGainEquipClick);
        _view.TreasureHuntBtn.onClick.AddListener(OnGainCollectionClick);
        _view.PlayerUpgradeBtn.onClick.AddListener(OnPlayerUpgradeClick);
        _view.DaySignSetBtn.onClick.AddListener(OnDaySignSetClick);
        _view.StageBtn.onClick.AddListener(OnStartStageClick);
        _view.EndlessBtn.onClick.AddListener(OnEndlessClick);
    }

    /// <summary>
    /// Empty input gives 0; non-empty text goes through int.Parse, which throws on text that is not
    /// an integer.
    /// </summary>
    private int GetInputFieldValue()
    {
        int value = 0;
        if (!string.IsNullOrEmpty(_view.InputField.text))
        {
            value = int.Parse(_view.InputField.text);
        }

        return value;
    }

    private void OnEndlessClick()
    {
        // Writes 0 through SetCommonValueOperation, resetting the stored endless battle count.
        GameBase.Locator.DataManager.SetCommonValueOperation((int)GameScripts.Enum.COMMON_VALUE_TYPE.EndlessBattleCount,0);
    }
    
    private void OnStartStageClick()
    {
        var index = GetInputFieldValue();
        // The input field gives the stage index, which is 0 when the field is empty.
        GameBase.Locator.BattleManager.StartBattle(index);
    }

    private void SetDebugPanelActive()
    {
        var value = !_view.GMPanelRoot.gameObject.activeSelf;
        _view.GMPanelRoot.gameObject.SetActive(value);
    }

    private void OnClearSavingClick()
    {
        DataSerializer.DeleteAll();
    }

    private void OnDaySignSetClick()
    {
        SetDayLoginDay(GetInputFieldValue());
    }

    private void OnTreasureHuntClick()
    {
        GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.TREASURE_HUNT);
    }

    private void OnPlayerUpgradeClick()
    {
        PlayerUpgrade();
    }

    /// <summary>
    /// Expects at least three comma-separated integers: type, item id and count, e.g. "2,1001,5"
    /// passes type 2, item 1001 and count 5. Fewer parts do nothing, and extra parts are ignored.
    /// </summary>
    private void OnGainClick()
    {
        string[] valueStr = _view.InputField.text.Split(',');
        if (valueStr.Length < 3)
        {
            return;
        }

        var type = int.Parse(valueStr[0]);
        var itemId = int.Parse(valueStr[1]);
        var num = int.Parse(valueStr[2]);
        GainItem(type, itemId, num);
    }

    /// <summary>
    /// Calls GainEquip once for each listed id, each time with a count of 1.
    /// </summary>
    private void OnGainEquipClick()
    {
        GainEquip(1001, 1);
        GainEquip(1005, 1);
        GainEquip(1015, 1);
        GainEquip(1025, 1);
        GainEquip(1035, 1);
        GainEquip(1045, 1);
        GainEquip(1055, 1);
        GainEquip(1014, 1);
        GainEquip(1024, 1);
        GainEquip(1034, 1);
        GainEquip(1044, 1);
        GainEquip(1054, 1);
    }

    private void OnGainCollectionClick()
    {
        // Covers ids 1001 through 1009 inclusive: nine calls, each with a count of 1.
        for (int i = 1001; i <= 1009; i++)
        {
            GainCollection(i, 1);
        }
    }
}
