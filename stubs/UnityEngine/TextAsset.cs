// Stand-in for the Unity engine (UnityEngine): TextAsset, the text of a data file that Resources.Load read from the output's Resources folder.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        string txt;
        byte[] raw;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text) : this(text, Encoding.UTF8.GetBytes(text))
        {
        }

        internal TextAsset(string text, byte[] bytes)
        {
            txt = text;
            raw = bytes;
        }

        public string text => txt;
        public byte[] bytes => raw;

        public override string ToString() => txt;
    }
}
