/*
 * Keeps one combined delegate, seeded with a no-op so it is never null, and re-registers the whole
 * combination with Unity's threaded log callback after each add or remove.
 */
using UnityEngine;

public static class LogHandler
{
    private static Application.LogCallback callbacks = delegate(string logString, string stackTrace, LogType type)
    {
        return;
    };

    public static void RegisterLogCallback(Application.LogCallback callback)
    {
        callbacks += callback;
        Application.RegisterLogCallbackThreaded(callbacks);
    }

    public static void UnRegisterLogCallback(Application.LogCallback callback)
    {
        callbacks -= callback;
        Application.RegisterLogCallbackThreaded(callbacks);
    }
}
