/*
 * Holds only inspector-assigned references for a debug panel: its action buttons, a toggle button,
 * a root transform and a text input field, with no logic of its own.
 */
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class UIDebugPanelView : UIBaseView
{
    public Button ClearSavingBtn;
    public Button GainBtn;
    public Button GainEquipBtn;
    public Button TreasureHuntBtn;
    public Button PlayerUpgradeBtn;
    public Button DaySignSetBtn;
    public Button StageBtn;
    public Button EndlessBtn;
    
    public Button ToggleBtn;
    
    
    public RectTransform GMPanelRoot;
    public TMP_InputField InputField;

}
