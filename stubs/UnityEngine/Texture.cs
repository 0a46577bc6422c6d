// Stand-in for the Unity engine (UnityEngine): Texture, a blank image asset.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
