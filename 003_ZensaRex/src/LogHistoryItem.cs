/*
 * Holds one log entry's type, message, stack trace and time, and precomputes the message's first
 * line for single-row display.
 */
using System;
using UnityEngine;

public class LogHistoryItem
{
    public LogType _Type;

    public string _StackTrace;

    public string _LogMessage;

    public string _FirstLineOfLogMessage;

    public float _Time;

    public LogHistoryItem(LogType type, string message, float time, string stackTrace = "")
    {
        this._Type = type;
        this._LogMessage = message;
        this._StackTrace = stackTrace;
        // A split limit of 2 stops at the first newline; a message without one is kept whole.
        this._FirstLineOfLogMessage = this._LogMessage.Split(new char[]
        {
            '\n'
        }, 2)[0];
        this._Time = time;
    }
}
