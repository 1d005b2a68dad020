// Stand-in for the Unity engine (not Unity's code): coroutines and the WWW download. A coroutine
// runs to its first yield when started, then resumes once a frame after Update: yielding null
// waits a frame, WaitForSeconds waits that long in game time, and a WWW, a Coroutine or another
// enumerator waits until it is done. A coroutine stops with the behaviour that started it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal readonly MonoBehaviour mOwner;
        float mWaitUntil;
        object mWaitingFor;

        internal bool Done { get; private set; }

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            mOwner = owner;
            mStack.Push(routine);
        }

        /// <summary>Runs the coroutine on to its next wait; false once it has finished.</summary>
        internal bool Step()
        {
            while (!Done)
            {
                if (!Ready())
                    return true;
                mWaitingFor = null;
                IEnumerator top = mStack.Peek();
                if (!top.MoveNext())
                {
                    mStack.Pop();
                    Done = mStack.Count == 0;
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    mStack.Push(nested);
                    continue;
                }
                if (yielded is WaitForSeconds wait)
                    mWaitUntil = Time.time + wait.mSeconds;
                else
                    mWaitingFor = yielded;
                return true;
            }
            return false;
        }

        bool Ready()
        {
            if (Time.time < mWaitUntil)
                return false;
            if (mWaitingFor is WWW www)
                return www.isDone;
            if (mWaitingFor is Coroutine other)
                return other.Done;
            return true;
        }
    }

    public partial class MonoBehaviour
    {
        internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (coroutine.Step())
                sCoroutines.Add(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines() { sCoroutines.RemoveAll(c => c.mOwner == this); }

        /// <summary>Resumes every waiting coroutine whose behaviour is still active, once a frame.</summary>
        internal static void RunCoroutines()
        {
            foreach (Coroutine coroutine in sCoroutines.ToArray())
            {
                bool alive = coroutine.mOwner && coroutine.mOwner.gameObject.activeInHierarchy;
                if (!alive || !coroutine.Step())
                    sCoroutines.Remove(coroutine);
            }
        }
    }

    /// <summary>
    /// A download from a URL, file:// included, run in the background; done when it has an answer
    /// or an error. Its texture is a blank placeholder of the picture's size (PNG or JPEG).
    /// </summary>
    public class WWW
    {
        static readonly HttpClient sClient = new HttpClient();
        readonly Task<byte[]> mDownload;

        public WWW(string url)
        {
            this.url = url;
            mDownload = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)
                ? Task.Run(() => File.ReadAllBytes(new Uri(url).LocalPath))
                : sClient.GetByteArrayAsync(url);
        }

        public string url { get; private set; }
        public bool isDone { get { return mDownload.IsCompleted; } }
        public string error { get { return mDownload.IsFaulted ? mDownload.Exception.GetBaseException().Message : null; } }
        public byte[] bytes { get { return mDownload.IsCompletedSuccessfully ? mDownload.Result : new byte[0]; } }

        public Texture2D textureNonReadable
        {
            get
            {
                byte[] data = bytes;
                int width = 8, height = 8;
                if (data.Length > 24 && data[0] == 0x89 && data[1] == 'P')
                {
                    width = BigEndian(data, 16);
                    height = BigEndian(data, 20);
                }
                else
                {
                    for (int i = 2; i + 9 < data.Length; i++)
                    {
                        if (data[i] == 0xFF && (data[i + 1] == 0xC0 || data[i + 1] == 0xC2))
                        {
                            height = data[i + 5] << 8 | data[i + 6];
                            width = data[i + 7] << 8 | data[i + 8];
                            break;
                        }
                    }
                }
                return new Texture2D(width, height);
            }
        }

        static int BigEndian(byte[] data, int at) { return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3]; }
    }
}
