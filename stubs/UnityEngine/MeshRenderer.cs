// Stand-in for the Unity engine (UnityEngine): MeshRenderer, a plain Renderer.
namespace UnityEngine
{
    public sealed class MeshRenderer : Renderer
    {
    }
}
