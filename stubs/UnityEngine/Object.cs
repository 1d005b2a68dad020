// Stand-in for the Unity engine (not Unity's code): the base of every engine object, the scene's
// registry of live objects, instance ids and destruction, with Unity's rule that a destroyed
// object compares equal to null.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int sNextInstanceID = 1;
        internal static readonly List<Object> sLive = new List<Object>();
        static readonly List<Object> sPendingDestroy = new List<Object>();

        readonly int mInstanceID;
        string mName = "";
        internal bool mDestroyed;

        public Object()
        {
            mInstanceID = sNextInstanceID++;
            sLive.Add(this);
        }

        public virtual string name { get { return mName; } set { mName = value ?? ""; } }

        public int GetInstanceID() { return mInstanceID; }

        public static Object[] FindObjectsOfType(Type type)
        {
            return sLive.Where(o => !o.mDestroyed && type.IsInstanceOfType(o) && o.IsActiveInScene()).ToArray();
        }

        internal virtual bool IsActiveInScene() { return true; }

        /// <summary>Destroyed at the end of the current frame, as Unity does.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null && !sPendingDestroy.Contains(obj))
                sPendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj != null)
                obj.DestroyNow();
        }

        internal static void ProcessPendingDestroys()
        {
            Object[] pending = sPendingDestroy.ToArray();
            sPendingDestroy.Clear();
            foreach (Object obj in pending)
                DestroyImmediate(obj);
        }

        internal virtual void DestroyNow()
        {
            mDestroyed = true;
            sLive.Remove(this);
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

        public override int GetHashCode() { return mInstanceID; }

        public override string ToString() { return name; }
    }
}
