// Stand-in for the Unity engine (UnityEngine): Animator, with no animation graph: it starts in "Idle" (the default state of the game's controllers) and keeps the state last played (one second long, its time advancing with scaled time), or moves on by an exit that the host gives it when the clip ends, and the parameters set; deactivating its object returns it to Idle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        float spd = 1f;
        [NonSerialized] string state = "Idle";
        [NonSerialized] double baseTime, mark;
        [NonSerialized] Dictionary<string, object> values = new Dictionary<string, object>();

        public float speed
        {
            get => spd;
            set
            {
                baseTime = Elapsed();
                mark = Time.now;
                spd = value;
            }
        }

        double Elapsed() => baseTime + (Time.now - mark) * spd;

        // Host-facing: the state that a state moves on to when its clip ends, as the model's controller holds it (none: the state stays).
        public Dictionary<string, string> exits;

        // Host-facing: the state playing.
        public string StateName => State();

        string State()
        {
            string next;
            if (exits != null && exits.TryGetValue(state, out next) && Elapsed() >= 1)
            {
                baseTime = Elapsed() - 1;
                mark = Time.now;
                state = next;
            }
            return state;
        }

        // Back to the default state at time 0, as when its object is deactivated.
        internal void Rewind()
        {
            state = "Idle";
            baseTime = 0.0;
            mark = Time.now;
        }

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);

        // Without a normalizedTime, playing the current state again does not restart it.
        public void Play(string stateName, int layer, float normalizedTime)
        {
            bool keep = float.IsNegativeInfinity(normalizedTime);
            if (keep && stateName == State())
            {
                return;
            }
            state = stateName;
            baseTime = keep ? 0.0 : normalizedTime;
            mark = Time.now;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(State(), 1f, (float)Elapsed());
        }

        public void SetInteger(string name, int value) => values[name] = value;
    }
}
