/*
 * Draws the log history as a scrollable Unity IMGUI list, painting only the rows that fall inside
 * the visible window. OnGUI sets the scroll position to infinity while auto-scrolling,
 * DrawConsoleItemList turns that into the content bottom, and DrawConsoleItem draws each visible
 * row. The hovered row is stored in _historyItemHighlighted on Repaint and cleared on a Repaint
 * where nothing is hovered; a mouse-up over a row asks the console to open its popup. After the
 * scroll view closes, auto-scrolling stays on only while the view sits at the bottom.
 */
using System;
using UnityEngine;

internal class DebugLogHistoryGUIView
{
    private DebugLogHistoryViewModel _viewModel;

    private LogHistoryItem _historyItemHighlighted;

    private DebugConsole _console;

    private static readonly Color _ORANGE = new Color(1f, 0.5f, 0.25f, 1f);

    private Vector2 _scrollPosition = Vector2.zero;

    public bool AutoScrolling
    {
        get;
        set;
    }

    public DebugLogHistoryGUIView(DebugLogHistoryViewModel viewModel, DebugConsole console)
    {
        this._viewModel = viewModel;
        this._console = console;
    }

    public void OnGUI()
    {
        // Letting ScrollWheel events through unpinned lets the user scroll away from the bottom,
        // which then switches auto-scrolling off.
        if (this.AutoScrolling && Event.current.type != EventType.ScrollWheel)
        {
            this._scrollPosition = new Vector2(0f, float.PositiveInfinity);
        }
        this._scrollPosition = GUILayout.BeginScrollView(this._scrollPosition, new GUILayoutOption[]
        {
            GUILayout.ExpandHeight(true),
            GUILayout.Width(Screen.width)
        });
        bool anyItemHovered = this.DrawConsoleItemList();
        // Hover is only recorded during Repaint, so the highlight is cleared only then; clearing
        // on other events would make it flicker.
        if (Event.current.type == EventType.Repaint && !anyItemHovered)
        {
            this._historyItemHighlighted = null;
        }
        GUILayout.EndScrollView();
        // Taken after EndScrollView, the last rect is the scroll view itself, so this is the
        // visible height.
        float height = GUILayoutUtility.GetLastRect().height;
        // True when the view is at or past the bottom, e.g. 100 rows of 20 = 2000 content height
        // in a 400-high view gives true for y >= 1600.
        this.AutoScrolling = (this._scrollPosition.y >= (float)this._viewModel.LogHistoryItems.Count * DebugConsoleGUIStyles.ConsoleRowHeight - height);
    }

    private bool DrawConsoleItemList()
    {
        int count = this._viewModel.LogHistoryItems.Count;
        // Replaces the infinite sentinel with the full content height so the row index math below
        // gets a finite number.
        if (float.IsInfinity(this._scrollPosition.y))
        {
            this._scrollPosition = new Vector2(0f, count * DebugConsoleGUIStyles.ConsoleRowHeight);
        }
        // Reserves space for every row so the scrollbar reflects the whole list, even though only
        // visible rows are drawn.
        Rect rect = GUILayoutUtility.GetRect(0f, 1000f, count * DebugConsoleGUIStyles.ConsoleRowHeight, count * DebugConsoleGUIStyles.ConsoleRowHeight);
        bool result = false;
        // Example: y = 410 with 20-pixel rows gives firstRow 20; an 800-pixel screen adds 40 rows
        // (integer division), so lastRow is 60 unless the list ends sooner.
        int firstRow = (int)(this._scrollPosition.y / DebugConsoleGUIStyles.ConsoleRowHeight);
        int lastRow = Mathf.Clamp(firstRow + Screen.height / DebugConsoleGUIStyles.ConsoleRowHeight, 0, count - 1);
        for (int i = firstRow; i <= lastRow; i++)
        {
            // Rows are placed by index within the scroll content, in the same coordinates as the
            // mouse position inside the scroll view.
            Rect itemRect = new Rect(0f, i * DebugConsoleGUIStyles.ConsoleRowHeight, rect.width, DebugConsoleGUIStyles.ConsoleRowHeight);
            LogHistoryItem logHistoryItem = this._viewModel.LogHistoryItems[i];
            result |= this.DrawConsoleItem(itemRect, logHistoryItem, i);
        }
        // Resets the tint left by the last drawn row so later GUI is not coloured.
        GUI.color = Color.white;
        return result;
    }

    private bool DrawConsoleItem(Rect itemRect, LogHistoryItem historyItem, int index)
    {
        bool result = false;
        if (itemRect.Contains(Event.current.mousePosition))
        {
            if (Event.current.type == EventType.MouseUp)
            {
                this._console.ShowLogHistoryItemPopup(historyItem);
            }
            else if (Event.current.type == EventType.Repaint)
            {
                this._historyItemHighlighted = historyItem;
                result = true;
            }
        }
        if (Event.current.type == EventType.Repaint)
        {
            // The highlight replaces the alternating background; even-indexed rows get the
            // alternate shade.
            if (historyItem == this._historyItemHighlighted)
            {
                DebugConsoleGUIStyles.HighlightedItemBackgroundStyle.Draw(itemRect, false, false, false, false);
            }
            else if (index % 2 == 0)
            {
                DebugConsoleGUIStyles.ItemAlternateBackgroundStyle.Draw(itemRect, false, false, false, false);
            }
            // Log types not listed here keep whatever colour the previous row left.
            if (historyItem._Type == LogType.Error)
            {
                GUI.color = DebugLogHistoryGUIView._ORANGE;
            }
            else if (historyItem._Type == LogType.Log)
            {
                GUI.color = Color.white;
            }
            else if (historyItem._Type == LogType.Warning)
            {
                GUI.color = Color.yellow;
            }
            else if (historyItem._Type == LogType.Exception)
            {
                GUI.color = Color.red;
            }
            // The label is inset by the margin on both sides and shows only the first line of the
            // message.
            DebugConsoleGUIStyles.BorderlessLabelStyle.Draw(new Rect(itemRect.x + DebugConsoleGUIStyles.ConsoleRowTextLeftMargin, itemRect.y, itemRect.width - 2f * DebugConsoleGUIStyles.ConsoleRowTextLeftMargin, itemRect.height), new GUIContent(historyItem._FirstLineOfLogMessage), false, false, false, false);
        }
        return result;
    }
}
