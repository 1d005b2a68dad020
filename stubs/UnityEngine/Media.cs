// Stand-in for the Unity engine (not Unity's code): colours, textures, curves, sound and movie
// components, and the device (Java bridge, full-screen movies), which this host does not have.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color cyan { get { return new Color(0, 1, 1); } }
    }

    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public enum TextureWrapMode { Repeat, Clamp }

    public partial class Texture2D
    {
        Color[] mPixels = new Color[0];

        public TextureWrapMode wrapMode;
        public HideFlags hideFlags;

        public void SetPixels(Color[] colors) { mPixels = (Color[])colors.Clone(); }
        public Color[] GetPixels() { return (Color[])mPixels.Clone(); }
        public void Apply() { }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>A curve through its keys; between two keys the value runs straight from one to the other.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
                return 0f;
            Keyframe[] sorted = keys.OrderBy(k => k.time).ToArray();
            if (time <= sorted[0].time)
                return sorted[0].value;
            for (int i = 1; i < sorted.Length; i++)
            {
                if (time <= sorted[i].time)
                {
                    float t = (time - sorted[i - 1].time) / (sorted[i].time - sorted[i - 1].time);
                    return sorted[i - 1].value + (sorted[i].value - sorted[i - 1].value) * t;
                }
            }
            return sorted[sorted.Length - 1].value;
        }
    }

    public class AudioSource : Behaviour { }

    public class GUITexture : Behaviour
    {
        public Texture texture;
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

    /// <summary>The device: this host has no screen to play a movie on, so playing one only logs it.</summary>
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log("Handheld: full-screen movie " + path + " (no screen on this host)");
            return true;
        }
    }

    /// <summary>The Android Java bridge: this host has no Java VM, so reaching a class fails as off Android.</summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className) { throw new Exception("No Java VM on this host: " + className); }

        public T Call<T>(string methodName, params object[] args) { throw new Exception("No Java VM on this host"); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) { throw new Exception("No Java VM on this host"); }
        public T CallStatic<T>(string methodName, params object[] args) { throw new Exception("No Java VM on this host"); }
    }
}
