// Stand-in for the Unity engine (UnityEngine): Coroutine, an iterator stepped by the Host loop after Update until it ends or is stopped.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        object wait;
        int frame;
        double until;
        Coroutine waiter;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready()
        {
            if (Time.frameCount <= frame && !(wait is Coroutine))
            {
                return false; // as in the engine, a yield resumes no earlier than the next frame
            }
            if (wait is WaitForSeconds)
            {
                return Time.now >= until - 1e-6;
            }
            if (wait is Coroutine)
            {
                return ((Coroutine)wait).done;
            }
            if (wait is AsyncOperation)
            {
                return ((AsyncOperation)wait).isDone;
            }
            return Time.frameCount > frame;
        }

        internal void Step()
        {
            wait = null;
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch
            {
                Stop();
                // The iterator's exception is rethrown to whoever stepped the routine here, while
                // Unity logs it and ends the coroutine without throwing.
                throw;
            }
            if (!more)
            {
                Stop();
                if (waiter != null && !waiter.done && waiter.wait == this)
                {
                    waiter.Step();
                }
                return;
            }
            object cur = routine.Current;
            frame = Time.frameCount;
            if (cur is WaitForSeconds)
            {
                until = Time.now + ((WaitForSeconds)cur).seconds;
            }
            else if (cur is IEnumerator)
            {
                cur = owner.Run((IEnumerator)cur);
            }
            if (cur is Coroutine)
            {
                ((Coroutine)cur).waiter = this;
            }
            wait = cur;
        }

        internal void Stop()
        {
            done = true;
            owner.routines.Remove(this);
        }
    }
}
