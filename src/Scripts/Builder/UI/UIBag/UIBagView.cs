/*
 * Holds references to the transforms that anchor each region of the bag screen, and adds no
 * behaviour to its base view.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace GameScripts.UI.UIBag
{
    public class UIBagView : UIBaseView
    {
        public Transform ResourceBarNode;
        public Transform PlayerNode;
        public Transform ToggleRoot;
        public Transform InfoRoot;
        public Transform ItemView;
        public Transform FuncBarRoot;
    }
}
