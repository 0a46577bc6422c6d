// Stand-in for the Unity engine (UnityEngine): ParticleSystem, showing nothing; it keeps whether it plays.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        bool playing;

        public bool isPlaying => playing;

        public void Play() => playing = true;

        public void Stop() => playing = false;

        // Simulating fast-forwards, then leaves the system paused.
        public void Simulate(float t, bool withChildren, bool restart) => playing = false;
    }
}
