// Stand-in for UnityEngine.TextAsset: a file from Resources as bytes and text.
using System.Text;

namespace UnityEngine
{
    public sealed class TextAsset : Object
    {
        internal TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public byte[] bytes { get; private set; }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); }
        }
    }
}
