// Stand-in for the Unity engine (UnityEngine): SpriteRenderer, a Renderer keeping its sprite.
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }
}
