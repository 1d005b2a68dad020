/*
 * Builds and caches a Unity IMGUI skin and extra GUIStyles for a debug console, all scaled from
 * the screen's DPI. BeginCustomSkin builds the styles on first use, saves the active GUI.skin and
 * swaps in the custom one. EndCustomSkin puts the saved skin back, so the two calls must be paired
 * and not nested: a nested Begin would save the custom skin as the default. SetUpStyles copies
 * each style from whatever GUI.skin is active when it runs.
 */
using UnityEngine;

public static class DebugConsoleGUIStyles
{
  public static GUIStyle BorderlessLabelStyle{ get; set; }
  public static GUIStyle TooltipNormalStyle{ get; set; }
  public static GUIStyle TooltipHighlightedStyle{ get; set; }
  public static GUIStyle TooltipOptionBackgroundStyle{ get; set; }
  public static GUIStyle TooltipMoreBackgroundStyle{ get; set; }
  public static GUIStyle ConsoleWindowBackgroundStyle{ get; set; }
  public static GUIStyle TooltipLabelBackground{ get; set; }
  public static GUIStyle HeaderStyle{ get; set; }
  public static GUIStyle ItemAlternateBackgroundStyle{ get; set; }
  public static GUIStyle HighlightedItemBackgroundStyle{ get; set; }

  /// <summary>
  /// These row metrics stay 0 until SetUpStyles has run, because they are only derived there.
  /// </summary>
  public static int ConsoleRowTextHeight{ get; set; }
  public static int ConsoleRowHeight{ get; set; }
  public static int ConsoleRowTextLeftMargin{ get; set; }
  public static GUISkin CustomGUISkin{ get; set; }
  public static GUISkin DefaultGUISkin{ get; set; }

  public static void BeginCustomSkin()
  {
    SetUpStyles(false);
    // The current skin must be saved before the assignment below, or EndCustomSkin would have
    // nothing to restore.
    DefaultGUISkin = GUI.skin;
    GUI.skin = CustomGUISkin;
  }

  public static void EndCustomSkin()
  {
    GUI.skin = DefaultGUISkin;
  }

  public static void SetUpStyles(bool force = false)
  {
    // Styles are built once and then cached. Passing force rebuilds everything, including a new
    // GUISkin instance and new background textures.
    if (CustomGUISkin != null && !force)
      return;

    // A stored ScreenDPI preference takes priority, and 0 means it is unset. Screen.dpi is the
    // next fallback; Unity reports 0 when the DPI is unknown, and 220 is used in that case.
    int storedDPI = PlayerPrefs.GetInt("ScreenDPI", 0);
    if (storedDPI == 0)
    {
      storedDPI = (int)Screen.dpi;
      if (storedDPI == 0)
        storedDPI = 220;
    }

    // The scale is relative to 440 DPI. For example, at 220 DPI: scale 0.5, tabSize (int)17.5 =
    // 17, scrollbarSize 25, ConsoleRowTextHeight (int)25.5 = 25, ConsoleRowHeight 37. At 440 DPI
    // the sizes are 35 and 50.
    float scale = (float)storedDPI / 440.0f;
    int tabSize = (int)(35 * scale);
    int scrollbarSize = (int)(50 * scale);

    ConsoleRowTextHeight = (int)((tabSize * 1.5f));
    ConsoleRowHeight = tabSize + 20;
    ConsoleRowTextLeftMargin = 5;

    CustomGUISkin = ScriptableObject.CreateInstance<GUISkin>();

    // Each style is copied with the GUIStyle copy constructor, so changing the padding or font
    // size here leaves the source skin untouched.
    CustomGUISkin.box = new GUIStyle(GUI.skin.GetStyle("box"));
    CustomGUISkin.button = new GUIStyle(GUI.skin.GetStyle("button"))
    {
      padding = new RectOffset(10, 10, 10, 10),
      fontSize = tabSize,
    };

    CustomGUISkin.font = GUI.skin.font;

    CustomGUISkin.horizontalScrollbar = new GUIStyle(GUI.skin.GetStyle("horizontalscrollbar"));
    CustomGUISkin.horizontalScrollbarLeftButton = new GUIStyle(GUI.skin.GetStyle("horizontalscrollbarleftbutton"));
    CustomGUISkin.horizontalScrollbarRightButton = new GUIStyle(GUI.skin.GetStyle("horizontalscrollbarrightbutton"));
    CustomGUISkin.horizontalScrollbarThumb = new GUIStyle(GUI.skin.GetStyle("horizontalscrollbarthumb"));
    CustomGUISkin.horizontalSlider = new GUIStyle(GUI.skin.GetStyle("horizontalslider"));
    CustomGUISkin.horizontalSliderThumb = new GUIStyle(GUI.skin.GetStyle("horizontalsliderthumb"));

    CustomGUISkin.label = new GUIStyle(GUI.skin.GetStyle("label"))
    {
      fontSize = tabSize
    };

    CustomGUISkin.scrollView = new GUIStyle(GUI.skin.GetStyle("scrollview"));

    CustomGUISkin.textArea = new GUIStyle(GUI.skin.GetStyle("textarea"))
    {
      fontSize = tabSize
    };

    CustomGUISkin.textField = new GUIStyle(GUI.skin.GetStyle("textfield"))
    {
      fontSize = tabSize
    };

    CustomGUISkin.toggle = new GUIStyle(GUI.skin.GetStyle("toggle"))
    {
      fontSize = tabSize
    };

    CustomGUISkin.verticalScrollbar = new GUIStyle(GUI.skin.GetStyle("verticalscrollbar"));
    // The scrollbar and its thumb both get the scaled fixed width, so the thumb fills the track on
    // high-DPI screens.
    CustomGUISkin.verticalScrollbar.fixedWidth = scrollbarSize;
    CustomGUISkin.verticalScrollbarDownButton = new GUIStyle(GUI.skin.GetStyle("verticalscrollbardownbutton"));
    CustomGUISkin.verticalScrollbarThumb = new GUIStyle(GUI.skin.GetStyle("verticalscrollbarthumb"));
    CustomGUISkin.verticalScrollbarUpButton = new GUIStyle(GUI.skin.GetStyle("verticalscrollbarupbutton"));
    CustomGUISkin.verticalScrollbarThumb.fixedWidth = scrollbarSize; 
    CustomGUISkin.verticalSlider = new GUIStyle(GUI.skin.GetStyle("verticalslider"));
    CustomGUISkin.verticalSliderThumb = new GUIStyle(GUI.skin.GetStyle("verticalsliderthumb"));

    CustomGUISkin.window = new GUIStyle(GUI.skin.GetStyle("window"));

    // This borderless label is the base that the tooltip styles below copy from. Vertical padding
    // only, zero margin and no wrapping keep each row on one line.
    BorderlessLabelStyle = new GUIStyle(GUI.skin.GetStyle("label"))
    {
      padding = new RectOffset(0, 0, 10, 10),
      margin = new RectOffset(0, 0, 0, 0),
      fontSize = tabSize,
      wordWrap = false,
      alignment = TextAnchor.MiddleLeft
    };

    TooltipNormalStyle = new GUIStyle(BorderlessLabelStyle)
    {
      fontSize = tabSize,
    };

    // The nested normal initializer edits the copy's normal state only, giving highlighted
    // tooltips green text on a half-transparent green fill.
    TooltipHighlightedStyle = new GUIStyle(TooltipNormalStyle)
    {
      normal =
      {
        textColor = new Color(0.0f, 1.0f, 0.0f, 1.0f),
        background = UIUtilities.CreateTexture(1, 1, new Color(0f, 0.5f, 0.0f, 0.5f)),
      },
      fontSize = tabSize,
      wordWrap = false
    };

    TooltipLabelBackground = new GUIStyle(GUI.skin.label)
    {
      padding = new RectOffset(4, 4, 4, 4),
      normal =
      {
        background = UIUtilities.CreateTexture(1, 1, new Color(0.15f, 0.15f, 0.15f, 0.9f)),
      },
      fontSize = tabSize,
      wordWrap = false
    };

    TooltipOptionBackgroundStyle = new GUIStyle(GUI.skin.label)
    {
      padding = new RectOffset(8, 8, 8, 8),
      normal =
      {
        textColor = new Color(1f, 1f, 1f, 1f),
        background = UIUtilities.CreateTexture(1, 1, new Color(0.15f, 0.15f, 0.15f, 0.9f))
      },
      fontSize = tabSize,
      wordWrap = false
    };

    TooltipMoreBackgroundStyle = new GUIStyle(GUI.skin.label)
    {
      padding = new RectOffset(8, 8, 8, 8),
      normal =
      {
        textColor = new Color(1f, 1f, 1f, 1f),
        background = UIUtilities.CreateTexture(1, 1, new Color(0.15f, 0.15f, 0.15f, 0.4f))
      },
      fontSize = tabSize,
    };

    // The string constructor looks up the "box" style by name in the currently active skin.
    ConsoleWindowBackgroundStyle = new GUIStyle("box")
    {
      margin = new RectOffset(0, 0, 0, 0),
      padding = new RectOffset(0, 0, 0, 0),
      normal =
      {
        background = UIUtilities.CreateTexture(1, 1, new Color(0.15f, 0.15f, 0.15f, 0.9f))
      },
      fontSize = tabSize
    };

    // This style sets only a 1x1 background texture, which is stretched to tint a whole item rect.
    // The 0.1 alpha keeps alternate rows faintly darker.
    ItemAlternateBackgroundStyle = new GUIStyle()
    {
      normal =
      {
        background = UIUtilities.CreateTexture(1, 1, new Color(0f, 0, 0, 0.1f)),
      },
    };

    // Same as the alternate-row style, but the tint is a faint white used to lighten the
    // highlighted item.
    HighlightedItemBackgroundStyle = new GUIStyle()
    {
      normal =
      {
        background = UIUtilities.CreateTexture(1, 1, new Color(1f, 1, 1, 0.1f)),
      },
    };

    // The header background is opaque black, unlike the translucent backgrounds above.
    HeaderStyle = new GUIStyle()
    {
      normal =
      {
        background = UIUtilities.CreateTexture(1, 1, new Color(0, 0, 0, 1f)),
      },
      fontSize = tabSize
    };
  }
  
}
