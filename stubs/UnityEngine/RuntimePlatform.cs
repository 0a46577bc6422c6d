// Stand-in for the Unity engine (UnityEngine): RuntimePlatform (Unity's values); the stand-in runs as Android unless the Host says otherwise.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        Android = 11
    }
}
