// Stand-in for DOTween (DG.Tweening): Tween, a timed change advanced over the frames of the engine stand-in's Host loop; it ends exactly at its target.
namespace DG.Tweening
{
    public class Tween
    {
        internal readonly UnityEngine.Object target;
        internal readonly float duration;
        internal float delay, elapsed;
        internal bool unscaled, started;
        internal int loops = 1, loopsDone;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;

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
            if (delay > 0f)
            {
                delay -= dt;
                if (delay > 0f)
                {
                    return false;
                }
                dt = -delay;
                delay = 0f;
            }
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
            if (loops < 0 || ++loopsDone < loops)
            {
                elapsed = 0f;
                return false;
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
                case Ease.InQuad:
                    return t * t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * (2.70158f * t + 1.70158f) + 1f;
                default:
                    return 1f - (1f - t) * (1f - t);
            }
        }
    }
}
