// Stand-in for the Unity engine (UnityEngine): CanvasGroup, keeping its alpha.
namespace UnityEngine
{
    public sealed class CanvasGroup : Component
    {
        public float alpha = 1f;
    }
}
