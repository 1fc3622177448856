/*
 * Holds references only: the two background images and one Transform root for each sub-panel of
 * the main screen, such as the resource bar, stage, battle, deploy, guide and debug panels.
 */
using UnityEngine;

namespace UI
{
    public class UIMainView : UIBaseView
    {
        public UIImage Bg;
        public UIImage BgMask;

        public Transform ResourceBarRoot;
        public Transform StagePanelRoot;
        public Transform StageProgressRoot;
        public Transform CountDownRoot;
        public Transform BattleFuncRoot;
        public Transform DeployPanelRoot;
        public Transform GuidePanelRoot;
        public Transform FuncTopPanelRoot;
        public Transform FuncBarPanelRoot;
        public Transform MaskRoot;
        public Transform DebugPanelRoot;
    }
}
