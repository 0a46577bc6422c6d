// Stand-in for the Unity engine (UnityEngine.UI): Text, keeping the string it would show.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public string text = "";
    }
}
