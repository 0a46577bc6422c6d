// Stand-in for the Unity engine (UnityEngine.UI): Image, keeping its sprite and fill amount.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        Sprite overrideSpr;

        public Sprite overrideSprite { get => overrideSpr != null ? overrideSpr : sprite; set => overrideSpr = value; }

    }
}
