// Stand-in for DOTween (DG.Tweening): the control, settings and shortcut extensions the game calls.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static void Kill(this Tween t) { t.active = false; }

        public static bool IsPlaying(this Tween t) { return t.active && !t.isComplete; }

        public static bool IsComplete(this Tween t) { return t.isComplete; }

        public static int CompletedLoops(this Tween t) { return t.isComplete ? 1 : 0; }

        public static void Complete(this Tween t)
        {
            if (t.active && !t.isComplete) t.Finish();
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease argument is ignored and tweens stay linear, unlike DOTween, which applies the
        /// ease it is given.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; } // Linear is the only ease

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        // Types endValue out from its first character.
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            return new Tweener(duration, p => target.text = endValue.Substring(0, (int)(endValue.Length * p)));
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            float start = target.anchoredPosition.x;
            return new Tweener(duration, p => target.anchoredPosition = new Vector2(start + (endValue - start) * p, target.anchoredPosition.y));
        }
    }
}
