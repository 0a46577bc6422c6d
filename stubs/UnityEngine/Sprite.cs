// Stand-in for the Unity engine (UnityEngine): Sprite, a blank image asset.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }
}
