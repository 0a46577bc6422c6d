// Stand-in for the Unity engine (UnityEngine): TextAsset, the text of a data file that Resources.Load read from the output's Resources folder.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        string txt;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            txt = text;
        }

        public string text => txt;

        public override string ToString() => txt;
    }
}
