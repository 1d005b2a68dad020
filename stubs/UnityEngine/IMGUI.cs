// Stand-in for the Unity engine (not Unity's code): the immediate-mode GUI. Nothing is drawn and
// there is no layout engine: layout calls hand back what they are given, a scroll view fills the
// screen and keeps its position within the height of the content of the layout pass, a layout
// button is never pressed, and GUI.Window runs its window function at once. Styles and skins keep
// their settings. The host queues input events (PlayerLoop.QueueEvent); each frame OnGUI runs for
// each queued event and then to repaint, each time after a layout pass, with Event.current set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static float dpi { get { return 96f; } }
    }

    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8 }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, BackQuote = 96 }

    public class Event
    {
        public EventType type = EventType.Repaint;
        public Vector2 mousePosition;
        public KeyCode keyCode;
        public char character;

        public static Event current { get; set; } = new Event();
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class RectOffset
    {
        public int left, right, top, bottom;

        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }

    public class Font : Object { }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.white;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public string name = "";
        public RectOffset padding = new RectOffset();
        public RectOffset margin = new RectOffset();
        public int fontSize;
        public bool wordWrap;
        public TextAnchor alignment;
        public float fixedWidth;
        public float fixedHeight;
        public GUIStyleState normal { get; private set; } = new GUIStyleState();

        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            name = other.name;
            padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
            margin = new RectOffset(other.margin.left, other.margin.right, other.margin.top, other.margin.bottom);
            fontSize = other.fontSize;
            wordWrap = other.wordWrap;
            alignment = other.alignment;
            fixedWidth = other.fixedWidth;
            fixedHeight = other.fixedHeight;
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
        }

        /// <summary>The named style of the current skin.</summary>
        public GUIStyle(string styleName) : this(GUI.skin.GetStyle(styleName)) { }

        public void Draw(Rect position, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) { }
        public void Draw(Rect position, GUIContent content, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) { }
    }

    public class GUISkin : ScriptableObject
    {
        public Font font;
        public GUIStyle box = Named("box"), button = Named("button"), label = Named("label"), scrollView = Named("scrollview");
        public GUIStyle textArea = Named("textarea"), textField = Named("textfield"), toggle = Named("toggle"), window = Named("window");
        public GUIStyle horizontalScrollbar = Named("horizontalscrollbar"), horizontalScrollbarLeftButton = Named("horizontalscrollbarleftbutton");
        public GUIStyle horizontalScrollbarRightButton = Named("horizontalscrollbarrightbutton"), horizontalScrollbarThumb = Named("horizontalscrollbarthumb");
        public GUIStyle horizontalSlider = Named("horizontalslider"), horizontalSliderThumb = Named("horizontalsliderthumb");
        public GUIStyle verticalScrollbar = Named("verticalscrollbar"), verticalScrollbarDownButton = Named("verticalscrollbardownbutton");
        public GUIStyle verticalScrollbarThumb = Named("verticalscrollbarthumb"), verticalScrollbarUpButton = Named("verticalscrollbarupbutton");
        public GUIStyle verticalSlider = Named("verticalslider"), verticalSliderThumb = Named("verticalsliderthumb");

        static GUIStyle Named(string name) { return new GUIStyle { name = name }; }

        /// <summary>The skin's style of that name, any case; an empty style where there is none.</summary>
        public GUIStyle GetStyle(string styleName)
        {
            foreach (var field in typeof(GUISkin).GetFields())
                if (field.GetValue(this) is GUIStyle style && string.Equals(style.name, styleName, StringComparison.OrdinalIgnoreCase))
                    return style;
            return new GUIStyle { name = styleName };
        }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin { get; set; } = ScriptableObject.CreateInstance<GUISkin>();
        public static bool enabled { get; set; } = true;
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            func(id);
            return clientRect;
        }

        public static void FocusWindow(int windowID) { }
        public static void BringWindowToFront(int windowID) { }

        /// <summary>Takes the typed characters of a key-down event: backspace removes the last one.</summary>
        public static string TextField(Rect position, string text)
        {
            Event e = Event.current;
            if (e.type != EventType.KeyDown || !enabled)
                return text;
            if (e.keyCode == KeyCode.Backspace)
                return text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
            return e.character >= ' ' ? text + e.character : text;
        }
    }

    public static class GUILayout
    {
        static readonly GUILayoutOption sOption = new GUILayoutOption();

        // Each scroll view is told apart by its order in the pass, as Unity's control ids tell
        // controls apart, and keeps the height of its own content; the innermost open one takes
        // what is laid out.
        static readonly List<float> sContentHeights = new List<float>();
        static readonly Stack<KeyValuePair<int, float>> sOpenViews = new Stack<KeyValuePair<int, float>>();
        static Event sPass;
        static int sNextView;

        /// <summary>In the layout pass the position is handed back as it is; in the others it stays within the content laid out.</summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            if (sPass != Event.current)
            {
                sPass = Event.current;
                sNextView = 0;
            }
            int view = sNextView++;
            if (view == sContentHeights.Count)
                sContentHeights.Add(0);
            sOpenViews.Push(new KeyValuePair<int, float>(view, 0));
            if (Event.current.type == EventType.Layout)
                return scrollPosition;
            return new Vector2(scrollPosition.x, Mathf.Clamp(scrollPosition.y, 0, Math.Max(0, sContentHeights[view] - Screen.height)));
        }

        public static void EndScrollView()
        {
            KeyValuePair<int, float> view = sOpenViews.Pop();
            sContentHeights[view.Key] = view.Value;
        }

        internal static void AddContent(float height)
        {
            if (sOpenViews.Count > 0)
            {
                KeyValuePair<int, float> view = sOpenViews.Pop();
                sOpenViews.Push(new KeyValuePair<int, float>(view.Key, view.Value + height));
            }
        }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static string TextArea(string text, params GUILayoutOption[] options) { return text; }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void FlexibleSpace() { }
        public static void Space(float pixels) { }
        public static GUILayoutOption ExpandHeight(bool expand) { return sOption; }
        public static GUILayoutOption ExpandWidth(bool expand) { return sOption; }
        public static GUILayoutOption Width(float width) { return sOption; }
    }

    public static class GUILayoutUtility
    {
        public static Rect GetRect(float minWidth, float maxWidth, float minHeight, float maxHeight)
        {
            GUILayout.AddContent(minHeight);
            return new Rect(0, 0, Math.Min(maxWidth, Screen.width), minHeight);
        }
        public static Rect GetLastRect() { return new Rect(0, 0, Screen.width, Screen.height); }
    }
}
