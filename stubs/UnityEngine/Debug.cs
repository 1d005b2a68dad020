// Stand-in for the Unity engine (not Unity's code): the log, the log callback, frame time and the
// player loop that the host runs each frame (Start, Update, coroutines, OnGUI, then destruction).
using System;
using System.Diagnostics;
using System.Linq;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static void Log(object message) { Write(message, LogType.Log); }
        public static void Log(object message, Object context) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }

        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            (type == LogType.Log ? Console.Out : Console.Error).WriteLine(text);
            Application.LogCallback callback = Application.sLogCallback;
            if (callback != null)
                callback(text, new StackTrace(2, false).ToString(), type);
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback sLogCallback;

        public static void RegisterLogCallbackThreaded(LogCallback handler) { sLogCallback = handler; }

        /// <summary>This host runs as a Linux player, outside the editor.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }

        /// <summary>This host has no browser or mail app: the address is only logged.</summary>
        public static void OpenURL(string url) { Debug.Log("Application: open " + url); }

        /// <summary>The scene last asked for. Scenes are the engine's files and not part of this stand-in, so none is loaded.</summary>
        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(string name) { loadedLevelName = name; Debug.Log("Application: load level " + name); }

        /// <summary>The player's own folder, beside the program.</summary>
        public static string persistentDataPath { get { return Folder("PersistentData"); } }
        public static string temporaryCachePath { get { return Folder("Cache"); } }

        static string Folder(string name)
        {
            string path = System.IO.Path.Combine(AppContext.BaseDirectory, name);
            System.IO.Directory.CreateDirectory(path);
            return path;
        }
    }

    public static class Time
    {
        static readonly Stopwatch sClock = Stopwatch.StartNew();

        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get { return (float)sClock.Elapsed.TotalSeconds; } }
    }

    /// <summary>
    /// The host's frame, as the engine runs it: Start for behaviours not yet started, Update for
    /// every active and enabled behaviour, LateUpdate, OnPostRender on cameras' objects, OnGUI, then the objects destroyed during the frame go.
    /// Not a Unity API: the host program (here the example) calls it once a frame.
    /// </summary>
    public static class PlayerLoop
    {
        static float sLastFrame = -1;
        static readonly System.Collections.Generic.Queue<Event> sEvents = new System.Collections.Generic.Queue<Event>();

        /// <summary>Input for the next frame's OnGUI (a click, a key).</summary>
        public static void QueueEvent(Event input) { sEvents.Enqueue(input); }

        public static void RunFrame()
        {
            float now = Time.realtimeSinceStartup;
            Time.deltaTime = (sLastFrame < 0 ? 0 : now - sLastFrame) * Time.timeScale;
            Time.time += Time.deltaTime;
            sLastFrame = now;

            MonoBehaviour[] behaviours = Object.sLive.OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour && behaviour.isActiveAndEnabled && !behaviour.mStarted)
                {
                    behaviour.mStarted = true;
                    behaviour.SendEngineMessage("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour && behaviour.isActiveAndEnabled && behaviour.mStarted)
                    behaviour.SendEngineMessage("Update");
            }
            MonoBehaviour.RunCoroutines();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour && behaviour.isActiveAndEnabled && behaviour.mStarted)
                    behaviour.SendEngineMessage("LateUpdate");
            }
            foreach (Camera camera in Object.sLive.OfType<Camera>().ToArray())
            {
                // a camera's scripts hear that it rendered; the stand-in draws nothing, so its target is made at once
                if (!camera || !camera.isActiveAndEnabled)
                    continue;
                if (camera.targetTexture != null)
                    camera.targetTexture.Create();
                foreach (MonoBehaviour behaviour in camera.gameObject.GetComponents<MonoBehaviour>())
                {
                    if (behaviour.isActiveAndEnabled)
                        behaviour.SendEngineMessage("OnPostRender");
                }
            }
            while (sEvents.Count > 0)
                SendGUI(behaviours, sEvents.Dequeue());
            SendGUI(behaviours, new Event { type = EventType.Repaint });
            Object.ProcessPendingDestroys();
        }

        static void SendGUI(MonoBehaviour[] behaviours, Event input)
        {
            foreach (Event pass in new[] { new Event { type = EventType.Layout, mousePosition = input.mousePosition }, input })
            {
                Event.current = pass;
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    if (behaviour && behaviour.isActiveAndEnabled && behaviour.mStarted)
                        behaviour.SendEngineMessage("OnGUI");
                }
            }
        }
    }
}
