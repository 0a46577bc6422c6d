// Stand-in for DOTween (DG.Tweening): ShortcutExtensions, the Transform tweens the game calls.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static readonly Vector3 X = new Vector3(1f, 0f, 0f), Y = new Vector3(0f, 1f, 0f);

        static Tweener Position(Transform t, Vector3 end, Vector3 mask, float duration) => new Tweener(t, () => t.position, v => t.position = v, end, mask, duration);

        static Tweener Local(Transform t, Vector3 end, Vector3 mask, float duration) => new Tweener(t, () => t.localPosition, v => t.localPosition = v, end, mask, duration);

        static Tweener Scale(Transform t, Vector3 end, Vector3 mask, float duration) => new Tweener(t, () => t.localScale, v => t.localScale = v, end, mask, duration);

        /// <summary>
        /// Unlike DOTween's DOMove, DOMoveX and DOLocalMove, these move shortcuts take no snapping
        /// argument and return a plain Tweener.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) => Position(target, endValue, Vector3.one, duration);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) => Position(target, X * endValue, X, duration);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) => Local(target, endValue, Vector3.one, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) => Scale(target, Vector3.one * endValue, Vector3.one, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) => Scale(target, endValue, Vector3.one, duration);

        public static Tweener DOScaleX(this Transform target, float endValue, float duration) => Scale(target, X * endValue, X, duration);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration) => Scale(target, Y * endValue, Y, duration);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
