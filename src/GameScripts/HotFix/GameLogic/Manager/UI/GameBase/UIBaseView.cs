/*
 * Base for all view components, with an empty InitView hook that controllers call once the view is
 * found.
 */
using UnityEngine;

namespace UI
{
    public class UIBaseView : MonoBehaviour
    {
        public virtual void InitView()
        {
        }
    }
}
