// Stand-in for DOTween (DG.Tweening): DOTween, the list of running tweens, advanced once a frame by the engine stand-in's Host loop.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t) => tweens.Add(t);

        public static int KillAll(bool complete = false) => Kill(null, complete);

        // Kills the tweens of target (all when null); complete jumps them to their end first.
        internal static int Kill(UnityEngine.Object target, bool complete)
        {
            List<Tween> hit = tweens.FindAll(t => (object)target == null || ReferenceEquals(t.target, target));
            tweens.RemoveAll(hit.Contains);
            foreach (Tween t in hit)
            {
                if (complete)
                {
                    t.Complete();
                }
            }
            return hit.Count;
        }

        internal static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!tweens.Contains(t))
                {
                    continue;
                }
                if (t.target == null)
                {
                    tweens.Remove(t);
                }
                else if (t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime))
                {
                    tweens.Remove(t);
                }
            }
        }
    }
}
