// Stand-in for UnityEngine.GUI, GUIStyle, GUIStyleState and TextAnchor: immediate-mode GUI that draws nothing; the last label's text is kept for the host.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft
    }

    public sealed class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public sealed class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
            EngineHost.LastGuiLabel = text;
        }
    }
}
