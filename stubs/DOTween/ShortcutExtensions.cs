// Stand-in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions, DOTweenModuleUI,
// DOTweenModuleSprite; DOTween is not available here). Each starts from the value the target has
// when the tween begins.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's DOMove, DOLocalMoveY, DOAnchorPosX and DOAnchorPosY take an optional snapping
        /// flag that rounds values to integers. These stub versions have no such parameter and
        /// always set unrounded values.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.position;
                return t => target.position = from + (endValue - from) * t;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.localPosition.y;
                return t =>
                {
                    var position = target.localPosition;
                    position.y = from + (endValue - from) * t;
                    target.localPosition = position;
                };
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.localScale;
                return t => target.localScale = from + (endValue - from) * t;
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.eulerAngles;
                var change = endValue - from;
                if (mode == RotateMode.Fast)
                {
                    change = new Vector3(ShortestAngle(change.x), ShortestAngle(change.y), ShortestAngle(change.z));
                }
                return t => target.eulerAngles = from + change * t;
            });
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.anchoredPosition.x;
                return t =>
                {
                    var position = target.anchoredPosition;
                    position.x = from + (endValue - from) * t;
                    target.anchoredPosition = position;
                };
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.anchoredPosition.y;
                return t =>
                {
                    var position = target.anchoredPosition;
                    position.y = from + (endValue - from) * t;
                    target.anchoredPosition = position;
                };
            });
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.color;
                return t => target.color = new Color(
                    from.r + (endValue.r - from.r) * t,
                    from.g + (endValue.g - from.g) * t,
                    from.b + (endValue.b - from.b) * t,
                    from.a + (endValue.a - from.a) * t);
            });
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.color.a;
                return t =>
                {
                    var color = target.color;
                    color.a = from + (endValue - from) * t;
                    target.color = color;
                };
            });
        }

        private static float ShortestAngle(float angle)
        {
            angle %= 360f;
            if (angle > 180f)
            {
                angle -= 360f;
            }
            else if (angle < -180f)
            {
                angle += 360f;
            }
            return angle;
        }
    }
}
