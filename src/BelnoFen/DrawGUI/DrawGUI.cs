/*
 * Draws a text label with IMGUI at a set position, sized from the screen height; FPSDisplay uses
 * it to show a smoothed frame rate. Start builds the style and the rectangle once, from the screen
 * size at that moment.
 */
using UnityEngine;

namespace BelnoFen.DrawGUI
{
    public class DrawOnGUI : MonoBehaviour
    {
        public Vector2 Position;
        private TextAnchor textAnchor;
        private Color textColor = new Color(1f, 1f, 0.5f, 1);
        public float size = 0.1f;
        private GUIStyle style;
        private Rect rect;

        public virtual void Start()
        {
            int w = Screen.width;
            int h = Screen.height;
            style = new GUIStyle();
            rect = new Rect(Position.x, Position.y, w, h * size);
            style.alignment = textAnchor;
            // Font size and label height are size times the screen height, so 0.1 on a 1080-pixel
            // screen gives 108 pixels.
            style.fontSize = (int)(h * size);
            style.normal.textColor = textColor;
        }

        public void DrowOnGUI(string text)
        {

            GUI.Label(rect, text, style);
        }
    }

    public class FPSDisplay : DrawOnGUI
    {
        float deltaTime;

        void Update()
        {
            if (Time.deltaTime > 0)
            {
                // Moving average of frame time with 10% weight for the new frame.
                deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
            }
        }

        void OnGUI()
        {
            float fps = 1.0f / deltaTime;
            // The format shows no decimals and rounds, so 59.6 shows as 60.
            string text = string.Format("{0:0.}", fps);
            DrowOnGUI(text);
        }
    }
}
