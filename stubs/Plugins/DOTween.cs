// Stand-in for DOTween (not DOTween): the shortcuts the game calls. A tween sets its end value on
// the next frame and then runs its OnComplete callback.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, OutBack }

    public static class DOTween
    {
        public static void Init() { }
    }

    public class Tween
    {
        internal TweenCallback onComplete;
        internal bool killed;

        public void Kill() { killed = true; }
    }

    public class Tweener : Tween
    {
        internal Tweener(Transform target, System.Action apply)
        {
            Engine.Post(() =>
            {
                if (killed || target == null) return;
                apply();
                if (onComplete != null) onComplete();
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        /// <summary>
        /// The delay and the ease are ignored, so a delayed tween still ends on the next frame.
        /// DOTween waits out the delay first.
        /// </summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween { return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 end, float duration) { return new Tweener(t, () => t.localScale = end); }
        public static Tweener DOScale(this Transform t, float end, float duration) { return t.DOScale(new Vector3(end, end, end), duration); }
        public static Tweener DOScaleY(this Transform t, float end, float duration)
        {
            return new Tweener(t, () => t.localScale = new Vector3(t.localScale.x, end, t.localScale.z));
        }
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration) { return new Tweener(t, () => t.localPosition = end); }
        public static Tweener DOLocalMoveY(this Transform t, float end, float duration)
        {
            return new Tweener(t, () => t.localPosition = new Vector3(t.localPosition.x, end, t.localPosition.z));
        }
        public static Tweener DORotate(this Transform t, Vector3 end, float duration) { return new Tweener(t, () => t.localEulerAngles = end); }
    }
}
