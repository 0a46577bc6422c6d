// Stand-in for the Unity engine (UnityEngine): WaitWhile, a coroutine wait while the predicate holds.
using System;

namespace UnityEngine
{
    public sealed class WaitWhile : YieldInstruction
    {
        internal readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }
}
