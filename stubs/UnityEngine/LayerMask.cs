// Stand-in for the Unity engine (UnityEngine): LayerMask, a layer mask field's type; it holds no layers (no physics runs).
namespace UnityEngine
{
    public struct LayerMask
    {
    }
}
