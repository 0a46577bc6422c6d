// Stand-in for the Unity engine (UnityEngine): WaitUntil, a coroutine wait until the predicate holds.
using System;

namespace UnityEngine
{
    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }
}
