// Stand-in for the Unity engine (UnityEngine): SkinnedMeshRenderer, a plain Renderer.
namespace UnityEngine
{
    public sealed class SkinnedMeshRenderer : Renderer
    {
    }
}
