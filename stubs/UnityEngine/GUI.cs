// Stand-in for the Unity engine's immediate-mode GUI (not on these machines): nothing is painted. Each pass
// records what the OnGUI calls drew, and the host queues clicks and typed text for the next controls.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        MiddleLeft,
        MiddleCenter
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            font = other.font;
            fontSize = other.fontSize;
            alignment = other.alignment;
            wordWrap = other.wordWrap;
            normal.background = other.normal.background;
            hover.background = other.hover.background;
            active.background = other.active.background;
        }
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
        public GUIStyle label = new GUIStyle();
        public GUIStyle textField = new GUIStyle();
    }

    /// <summary>
    /// One control drawn in a GUI pass: kind is "texture", "button", "label" or "textfield".
    /// </summary>
    public class DrawnControl
    {
        public string kind;
        public Rect rect;
        public string text;
        public Texture texture;
        public string name;

        public override string ToString()
        {
            return kind + " " + rect + " " + (texture != null ? texture.name : text);
        }
    }

    public static partial class GUI
    {
        private static readonly GUISkin defaultSkin = new GUISkin();
        private static List<DrawnControl> drawing = new List<DrawnControl>();
        private static Vector2? clickInPass;
        private static string nextName;

        internal static Vector2? pendingClick;
        internal static string pendingText;
        internal static List<DrawnControl> lastPass = new List<DrawnControl>();

        static GUI()
        {
            Host.Resetting += delegate ()
            {
                drawing = new List<DrawnControl>();
                lastPass = new List<DrawnControl>();
                clickInPass = null;
                pendingClick = null;
                pendingText = null;
                nextName = null;
                depth = 0;
            };
        }

        public static GUISkin skin
        {
            get { return defaultSkin; }
        }

        public static int depth { get; set; }

        internal static void BeginPass()
        {
            drawing = new List<DrawnControl>();
            clickInPass = pendingClick;
            pendingClick = null;
        }

        internal static void EndPass()
        {
            lastPass = drawing;
            clickInPass = null;
        }

        private static DrawnControl Record(string kind, Rect position, string text, Texture texture)
        {
            DrawnControl control = new DrawnControl();
            control.kind = kind;
            control.rect = position;
            control.text = text;
            control.texture = texture;
            control.name = nextName;
            nextName = null;
            drawing.Add(control);
            return control;
        }

        public static void SetNextControlName(string name)
        {
            nextName = name;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Record("texture", position, null, image);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Record("label", position, text, null);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Pressed(Record("button", position, text, null));
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            return Pressed(Record("button", position, null, image));
        }

        /// <summary>
        /// The first button of the pass whose rect holds the queued click takes it.
        /// </summary>
        private static bool Pressed(DrawnControl button)
        {
            if (clickInPass.HasValue && button.rect.Contains(clickInPass.Value))
            {
                clickInPass = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The first field drawn after the host typed gets the typed text appended, up to maxLength.
        /// </summary>
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            if (pendingText != null)
            {
                text = text + pendingText;
                pendingText = null;
                if (text.Length > maxLength)
                {
                    text = text.Substring(0, maxLength);
                }
            }
            Record("textfield", position, text, null);
            return text;
        }
    }

    /// <summary>
    /// Host-facing side of the GUI: clicks and typing for the next passes, and what the last pass drew.
    /// </summary>
    public static class GUIHost
    {
        /// <summary>
        /// A click at a GUI point (origin at the top left) for the next pass.
        /// </summary>
        public static void Click(float x, float y)
        {
            GUI.pendingClick = new Vector2(x, y);
        }

        public static void Type(string text)
        {
            GUI.pendingText = (GUI.pendingText ?? string.Empty) + text;
        }

        public static List<DrawnControl> Drawn
        {
            get { return GUI.lastPass; }
        }
    }
}
