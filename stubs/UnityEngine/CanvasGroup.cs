// Stand-in for the Unity engine (UnityEngine): CanvasGroup, keeping its alpha and flags.
namespace UnityEngine
{
    public sealed class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }
}
