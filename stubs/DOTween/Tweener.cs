// Stand-in for DOTween (DG.Tweening): Tweener, a tween of a Vector3 value (position, scale, ...) with the chained settings the game uses.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 end, mask;
        Vector3 from;

        // mask marks the axes that move (1) and those kept (0).
        internal Tweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, Vector3 mask, float duration) : base(target, duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.mask = mask;
            DOTween.Add(this);
            if (duration <= 0f)
            {
                Complete();
            }
        }

        internal override void Begin() => from = getter();

        // Writes only the moving axes, so tweens of other axes of the same value do not clash.
        internal override void Apply(float t)
        {
            Vector3 v = t >= 1f ? end : from + (end - from) * t, c = getter();
            setter(new Vector3(mask.x != 0f ? v.x : c.x, mask.y != 0f ? v.y : c.y, mask.z != 0f ? v.z : c.z));
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            unscaled = isIndependentUpdate;
            return this;
        }
    }
}
