// Stand-in for UnityEngine.GUI (the immediate-mode GUI): a label is printed with its place, as no
// screen is drawn. The skin's label style keeps its alignment.
using System;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        public static void Label(Rect position, string text)
        {
            Console.WriteLine("GUI.Label (" + position.x + ", " + position.y + ", " + position.width + ", " + skin.label.alignment + "): " + text);
        }
    }
}
