// Stand-in for NGUI, the UI package (not NGUI's code): widgets keep their text, sprite, texture,
// alpha and fill; a widget's size is its transform's scale, as in NGUI of this age. A grid lays its
// children out on Reposition, a scroll bar keeps its value and raises onChange, a draggable panel
// scrolls its content inside its clip range. Nothing is drawn.
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
    public Vector4 border;
}

public class UIFilledSprite : UISprite
{
    float mFillAmount = 1f;

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

    /// <summary>The widget's rectangle in world space.</summary>
    public Rect worldRect
    {
        get
        {
            Vector3 size = transform.lossyScale, position = transform.position;
            return new Rect(position.x - size.x * 0.5f, position.y - size.y * 0.5f, size.x, size.y);
        }
    }
}

public class UITexture : UIWidget
{
    public enum PixelPerfect { NotPixelPerfect, MakePixelPerfect }

    public Texture mainTexture;

    /// <summary>Shows the texture at a Resources path, or the fallback when there is none there.</summary>
    public void SetMainTextureResourcePath(string path, Texture2D fallback, LoadMethod method, PixelPerfect pixelPerfect)
    {
        Texture2D loaded = string.IsNullOrEmpty(path) ? null : Resources.Load<Texture2D>(path);
        mainTexture = loaded != null ? loaded : fallback;
        if (pixelPerfect == PixelPerfect.MakePixelPerfect)
            MakePixelPerfect();
    }

    public void MakePixelPerfect()
    {
        if (mainTexture != null)
            transform.localScale = new Vector3(mainTexture.width, mainTexture.height, 1);
    }
}

public class UIDrawCall
{
    public enum Clipping { None, HardClip, AlphaClip, SoftClip }
}

public class UIPanel : MonoBehaviour
{
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public Vector2 clipSoftness = new Vector2(40, 40);
    /// <summary>Centre x, y and size z, w of the clipped area, in the panel's space.</summary>
    public Vector4 InternalClipRange;
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted = false;
    public bool hideInactive = true;

    /// <summary>Places the children cell by cell, in a line or wrapping after maxPerLine.</summary>
    public void Reposition()
    {
        var children = Enumerable.Range(0, transform.childCount).Select(transform.GetChild)
            .Where(child => !hideInactive || child.gameObject.activeSelf);
        if (sorted)
            children = children.OrderBy(child => child.name, System.StringComparer.Ordinal);
        int x = 0, y = 0;
        foreach (Transform child in children.ToList())
        {
            float depth = child.localPosition.z;
            child.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

public class UIScrollBar : MonoBehaviour
{
    public delegate void OnScrollBarChange(UIScrollBar scrollBar);

    public OnScrollBarChange onChange;
    public UISprite background;
    float mSize = 1f;
    float mValue;

    public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }

    public float scrollValue
    {
        get { return mValue; }
        set
        {
            float clamped = Mathf.Clamp01(value);
            if (clamped == mValue)
                return;
            mValue = clamped;
            if (onChange != null)
                onChange(this);
        }
    }
}

public class UIDraggablePanel : MonoBehaviour
{
    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    /// <summary>The content's bounds in the panel's space.</summary>
    public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform); } }

    /// <summary>Scrolls so that x (0 to 1) of the hidden width lies left of the clip range.</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        Bounds content = bounds;
        Vector4 clip = panel.InternalClipRange;
        float hidden = content.size.x - clip.z;
        if (hidden > 0)
            MoveContent(content.min.x + Mathf.Clamp01(x) * hidden - (clip.x - clip.z * 0.5f));
    }

    /// <summary>Moves the panel by -offset and its clip range by +offset, so the clip stays where it was.</summary>
    internal void MoveContent(float offset)
    {
        transform.localPosition = transform.localPosition - new Vector3(offset, 0, 0);
        panel.InternalClipRange.x += offset;
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject;

    /// <summary>Centres the draggable panel above on the child nearest the middle of its clip range.</summary>
    public void Recenter()
    {
        UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        if (drag == null || transform.childCount == 0)
            return;
        float middle = drag.panel.InternalClipRange.x;
        Transform nearest = Enumerable.Range(0, transform.childCount).Select(transform.GetChild)
            .OrderBy(child => Mathf.Abs(PanelX(drag, child) - middle)).First();
        centeredObject = nearest.gameObject;
        drag.MoveContent(PanelX(drag, nearest) - middle);
    }

    static float PanelX(UIDraggablePanel drag, Transform child) { return child.position.x - drag.transform.position.x; }
}

public static class UICamera
{
    public static bool disableAllInput;
}

public static class NGUITools
{
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
        {
            T found = t.GetComponent<T>();
            if (found != null)
                return found;
        }
        return null;
    }
}

public static class NGUIMath
{
    /// <summary>The bounds of every widget under root (root included), relative to root.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform root)
    {
        UIWidget[] widgets = root.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0)
            return new Bounds(Vector3.zero, Vector3.zero);
        Bounds bounds = new Bounds(widgets[0].transform.position - root.position, Vector3.zero);
        foreach (UIWidget widget in widgets)
        {
            Vector3 centre = widget.transform.position - root.position, half = widget.transform.lossyScale * 0.5f;
            bounds.Encapsulate(centre - half);
            bounds.Encapsulate(centre + half);
        }
        return bounds;
    }
}
