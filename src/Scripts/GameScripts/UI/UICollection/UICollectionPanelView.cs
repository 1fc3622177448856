/*
 * Holds the container transform that the collection panel's cells go under.
 */
using GameScripts;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace GameScripts.UI.UICollection
{
    public class UICollectionPanelView : UIWidgetView
    {
        public Transform ContentRoot;
    }
}
