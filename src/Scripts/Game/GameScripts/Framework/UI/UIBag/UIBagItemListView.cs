/*
 * Holds one transform reference used as the content root for this list view.
 */
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;
namespace GameScripts.UI.UIBag
{
    public class UIBagItemListView : UIWidgetView
    {
        public Transform ContentRoot;
    }
}
