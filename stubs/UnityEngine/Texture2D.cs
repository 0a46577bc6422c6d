// Stand-in for the Unity engine (UnityEngine): Texture2D, a blank texture asset.
namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
    }
}
