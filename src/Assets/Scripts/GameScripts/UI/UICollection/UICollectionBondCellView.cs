/*
 * Cell view for a collection bond that only holds serialized references for a controller to fill:
 * item views, a bottom image and labels, attribute and level labels, an upgrade button and an
 * active marker.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UI;

namespace GameScripts.UI.UICollection
{
    public class UICollectionBondCellView : UIWidgetView
    {

        public List<UICollectionItemView> CellList;

        public UIImage ButtomImg;
        public TextMeshProUGUI ButtomLabel;
        public TextMeshProUGUI AttributeLabel;
        public TextMeshProUGUI LevelLabel;

        public UIButton UpgradeBtn;

        public GameObject ActiveSign;
    }
}
