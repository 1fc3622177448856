/*
 * Holds the button and icon image of a tower-build cell, which the cell controller fetches with
 * GetComponent.
 */
using GameBase;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace GameScripts.UI.UIEndless
{
    public class UIEndlessTowerBuildCellView : UIWidgetView
    {
        public UIButton Button;
        public UIImage Icon;
    }
}
