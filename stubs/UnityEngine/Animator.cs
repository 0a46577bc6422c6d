// Stand-in for the Unity engine (UnityEngine): Animator, with no animation graph: it starts in "Idle" (the default state of the game's controllers) and keeps the state last played (its time advancing with scaled time) and the parameters set.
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
        [NonSerialized] Dictionary<string, float> lengths = new Dictionary<string, float>();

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

        float Length(string s)
        {
            float l;
            return lengths.TryGetValue(s, out l) ? l : 1f;
        }

        // Host-facing: the length in seconds of a state (1 second unless set).
        public void SetStateLength(string stateName, float seconds) => lengths[stateName] = seconds;

        // Host-facing: the state playing.
        public string StateName => state;

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);

        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);

        // Without a normalizedTime, playing the current state again does not restart it.
        public void Play(string stateName, int layer, float normalizedTime)
        {
            bool keep = float.IsNegativeInfinity(normalizedTime);
            if (keep && stateName == state)
            {
                return;
            }
            state = stateName;
            baseTime = keep ? 0.0 : normalizedTime * Length(stateName);
            mark = Time.now;
        }

        public void CrossFade(string stateName, float transitionDuration) => Play(stateName, -1, 0f);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float len = Length(state);
            return new AnimatorStateInfo(state, len, (float)(Elapsed() / len));
        }

        T Get<T>(string name)
        {
            object v;
            return values.TryGetValue(name, out v) && v is T ? (T)v : default(T);
        }

        public void SetInteger(string name, int value) => values[name] = value;

        public int GetInteger(string name) => Get<int>(name);

        public void SetBool(string name, bool value) => values[name] = value;

        public bool GetBool(string name) => Get<bool>(name);

        public void SetFloat(string name, float value) => values[name] = value;

        public float GetFloat(string name) => Get<float>(name);

        public void SetTrigger(string name) => values[name] = true;

        public void ResetTrigger(string name) => values[name] = false;
    }
}
