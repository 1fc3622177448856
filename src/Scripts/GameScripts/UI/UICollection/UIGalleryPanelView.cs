/*
 * Holds the container transform that the gallery panel's cells go under.
 */
using GameScripts;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace GameScripts.UI.UICollection
{
    public class UIGalleryPanelView : UIWidgetView
    {
        public Transform ContentRoot;
    }
}
