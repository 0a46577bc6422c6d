// Stand-in for DOTween (DG.Tweening): ShortcutExtensions46, the RectTransform tweens the game calls.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions46
    {
        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration) =>
            new Tweener(target, () => target.anchoredPosition3D, v => target.anchoredPosition3D = v, endValue, Vector3.one, duration);
    }
}
