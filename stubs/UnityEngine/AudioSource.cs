// Stand-in for the Unity engine (UnityEngine): AudioSource, playing nothing: it keeps its settings, whether it is playing and the clips played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        // Host-facing: every clip played, in order, for the tests.
        [NonSerialized] public List<AudioClip> played = new List<AudioClip>();
        [NonSerialized] bool on;
        [NonSerialized] double startedAt;

        public bool isPlaying => on && clip != null && Time.unow - startedAt < clip.length;

        public void Play()
        {
            on = true;
            startedAt = Time.unow;
            played.Add(clip);
        }

        public void Stop() => on = false;

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }
}
