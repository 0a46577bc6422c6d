// Stand-in for the Unity engine (UnityEngine.UI): RawImage, keeping its texture.
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }
}
