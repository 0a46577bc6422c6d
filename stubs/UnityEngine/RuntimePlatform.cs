// Stand-in for the Unity engine (UnityEngine): RuntimePlatform (Unity's values); the stand-in runs as Android unless the Host says otherwise.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }
}
