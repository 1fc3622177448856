// Stand-in for DOTween's enums Ease, LoopType and RotateMode (DOTween is not available here).
namespace DG.Tweening
{
    /// <summary>
    /// Only three of DOTween's many eases are defined here.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        OutBack,
    }

    public enum LoopType
    {
        /// <summary>Each loop starts again from the start value.</summary>
        Restart,
        /// <summary>Loops go forward and backward in turn.</summary>
        Yoyo,
    }

    public enum RotateMode
    {
        /// <summary>Shortest way to the end rotation (never more than 180 degrees an axis).</summary>
        Fast,
        /// <summary>The whole way to the end rotation, beyond 360 degrees if asked.</summary>
        FastBeyond360,
    }

    public delegate void TweenCallback();
}
