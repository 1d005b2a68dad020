/*
 * Shows one log entry's message and stack trace in a centred popup; the base class tracks
 * visibility and draws DrawWindow through GUI.Window. Show must receive an item before any draw,
 * because DrawWindow reads the stored item on every OnGUI pass.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// A popup window used to display more details about a log history item.
/// </summary>
public class DebugConsoleLogHistoryItemWindow : DebugConsolePopupWindow
{
	public DebugConsoleLogHistoryItemWindow() : base("Log Message", 12) { }

    public virtual void Show(LogHistoryItem logHistoryItem)
    {
        base.Show();

        // Check Null arguments - do not support showing null
        if (logHistoryItem == null)
        {
            throw new InvalidOperationException("Log history item can't be null");
        }

        _logHistoryItem = logHistoryItem;
    }

    protected override void OnShow()
    {
    }

    protected override void DrawWindow(int windowId)
	{
        _scrollPosition = GUILayout.BeginScrollView(_scrollPosition);

        // On iPhone the text area is drawn disabled, so it cannot be edited; enabling is restored
        // right after.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GUI.enabled = false;
        }

        GUI.color = new Color(1.0f, 1.0f, 1.0f, 2.0f);
		GUILayout.TextArea( _logHistoryItem._LogMessage + "\n" + _logHistoryItem._StackTrace, GUILayout.ExpandHeight(true), GUILayout.ExpandWidth(true));
        GUI.enabled = true;

        GUILayout.EndScrollView();

        GUILayout.BeginHorizontal();

        // Email
        if( DebugConsoleUtils.HasEmailSupport && GUILayout.Button( "Email", new GUILayoutOption[0] )  )
        {
            // The "o" format adds a full timestamp, down to fractions of a second, to the file
            // name.
            string tmpPath = UnityEngine.Application.temporaryCachePath + "/log_" + DateTime.Now.ToString("o") + ".txt";   // ensure path in the temporary app one to ensure fast writing times
            StreamWriter sw = new StreamWriter(tmpPath);
            sw.WriteLine(_logHistoryItem._LogMessage);
            sw.WriteLine(_logHistoryItem._StackTrace);
            sw.Close();
            // A split count of 2 keeps only the message's first line as the email subject.
            DebugConsoleUtils.Email(tmpPath, "text/plain", "log.txt", string.Empty, _logHistoryItem._LogMessage.Split( new char[]{'\n'},2)[0], "Version: " + DebugConsoleUtils.VersionString, false );
        }

		GUILayout.FlexibleSpace();

        if (GUILayout.Button("Close"))
        {
            Hide();
        }

        // Without this second flexible space the Close button sits at the right edge; with it,
        // Close is centred.
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            GUILayout.FlexibleSpace();
        }
        GUILayout.EndHorizontal();

		// Refocusing and raising on every draw keeps this popup above other GUI windows while
		// open.
		GUI.FocusWindow(windowId);
		GUI.BringWindowToFront(windowId);
	}

    private Vector2 _scrollPosition = Vector2.zero;
    private LogHistoryItem _logHistoryItem;
}
