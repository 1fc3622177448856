/*
 * Button that keeps a single click handler and forwards gray and sprite settings to a UIImage on
 * its own GameObject.
 */
using UnityEngine.Events;
using UnityEngine.UI;

public class UIButton : Button
{
    /// <summary>
    /// 设置点击回调（只保留这一个）
    /// </summary>
    public void SetClick(UnityAction action)
    {
        // Removes only listeners added from code; listeners set in the Inspector stay and still
        // fire.
        onClick.RemoveAllListeners();
        onClick.AddListener(action);
    }

    public void RemoveClick()
    {
        onClick.RemoveAllListeners();
    }

    public void SetGray(bool isGray)
    {
        GetComponent<UIImage>().IsGray = isGray;
    }

    public void SetSpriteName(string spriteName)
    {
        GetComponent<UIImage>().SpriteName = spriteName;
    }
}
