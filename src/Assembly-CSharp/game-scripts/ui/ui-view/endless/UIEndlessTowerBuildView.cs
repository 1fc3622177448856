/*
 * Tower-build panel view exposing a mask button and a RectTransform that serves as the container
 * for cells.
 */
using GameBase;
using TMPro;
using UI;
using UniFramework.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GameScripts.UI.UIEndless
{
    public class UIEndlessTowerBuildView : UIBaseView
    {
        public UIButton MaskBtn;
        public RectTransform CellRoot;
    }
}
