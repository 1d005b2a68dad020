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

        /// <summary>The live objects of the type in active game objects, in an array of that type as Unity gives.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return TypedArray(type, sLive.Where(o => !o.mDestroyed && type.IsInstanceOfType(o) && o.IsActiveInScene()));
        }

        internal static Object[] TypedArray(Type type, IEnumerable<Object> objects)
        {
            Object[] found = objects.ToArray();
            Object[] typed = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return typed;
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

        /// <summary>Calls the engine message (Awake, Start, Update...) that the object's class declares, at any access level.</summary>
        internal void SendEngineMessage(string message)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour) && type != typeof(ScriptableObject); type = type.BaseType)
            {
                var method = type.GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    try { method.Invoke(this, null); }
                    catch (System.Reflection.TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
                    return;
                }
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>A copy of a game object (a prefab's copy goes into the scene), or of a component's object, giving the copied component.</summary>
        public static Object Instantiate(Object original)
        {
            if (original is GameObject go)
                return go.Clone();
            if (original is Component component)
                return component.gameObject.Clone().GetComponent(component.GetType());
            if (original is ScriptableObject asset)
            {
                ScriptableObject copy = (ScriptableObject)Activator.CreateInstance(asset.GetType(), true);
                foreach (var field in Serialised.Fields(asset.GetType()))
                    field.SetValue(copy, field.GetValue(asset));
                copy.name = asset.name + "(Clone)";
                copy.Enable();
                return copy;
            }
            throw new ArgumentException("Can't instantiate " + original);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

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
