/*
 * Image that loads its sprite by name through the resource manager and can size itself to the
 * sprite's native size.
 */
using UnityEngine.UI;

public class UIImage : Image
{
    private string _spriteName;
    private bool _isGray;
    private bool _isNativeSize;

    /// <summary>
    /// 设置图片名，加载对应的图片
    /// </summary>
    public string SpriteName
    {
        get => _spriteName;
        set
        {
            _spriteName = value;
            // Each set starts a new load: set "a" then "b", and if "a" finishes last, the name
            // check below drops it.
            GameBase.Locator.ResourceManager.LoadSpriteAsync(_spriteName, (spriteName, spriteRes) =>
            {
                // 加载期间图片名已变，丢弃旧图片
                if (spriteName != _spriteName)
                {
                    return;
                }

                sprite = spriteRes;
                InnerSetNativeSize();
            });
        }
    }

    /// <summary>
    /// 是否置灰
    /// </summary>
    public bool IsGray
    {
        get => _isGray;
        set => _isGray = value;
    }

    /// <summary>
    /// 是否使用图片原始尺寸
    /// </summary>
    public bool IsNativeSize
    {
        get => _isNativeSize;
        set
        {
            _isNativeSize = value;
            InnerSetNativeSize();
        }
    }

    /// <summary>
    /// Runs after each accepted sprite and on each IsNativeSize change; setting the flag to false
    /// keeps the current size.
    /// </summary>
    private void InnerSetNativeSize()
    {
        if (_isNativeSize && sprite != null)
        {
            SetNativeSize();
        }
    }
}
