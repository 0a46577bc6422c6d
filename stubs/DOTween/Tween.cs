// Stand-in for DOTween (DG.Tweening): Tween, a timed change advanced over the frames of the engine stand-in's Host loop; it ends exactly at its target.
namespace DG.Tweening
{
    public class Tween
    {
        internal readonly UnityEngine.Object target;
        internal readonly float duration;
        internal float elapsed;
        internal bool unscaled, started;
        internal Ease ease = Ease.OutQuad;

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = duration;
        }

        internal virtual void Begin()
        {
        }

        internal virtual void Apply(float t)
        {
        }

        // Advances by dt; true when the tween has finished. A zero duration was applied at creation.
        internal bool Advance(float dt)
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            elapsed += dt;
            if (elapsed < duration)
            {
                Apply(Eased(elapsed / duration));
                return false;
            }
            if (duration > 0f)
            {
                Apply(1f);
            }
            return true;
        }

        // Jumps to the end (a zero-duration tween, already there, is left alone).
        internal void Complete()
        {
            bool instant = started && duration <= 0f;
            if (!started)
            {
                started = true;
                Begin();
            }
            if (!instant)
            {
                Apply(1f);
            }
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                default:
                    return 1f - (1f - t) * (1f - t);
            }
        }
    }
}
