// Stand-in for the Unity engine (UnityEngine): Space, the frame a Translate is given in.
namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }
}
