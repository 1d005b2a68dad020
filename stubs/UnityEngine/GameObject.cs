// Stand-in for the Unity engine (not Unity's code): game objects, their components and the
// transform hierarchy. A component added to an active object is awoken at once; reparenting
// keeps the local values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        readonly List<Component> mComponents = new List<Component>();
        bool mActiveSelf = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform { get { return (Transform)mComponents[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return mActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return mActiveSelf && !mIsAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>The scene the object is in; a prefab's objects are in none that is loaded.</summary>
        public Scene scene
        {
            get
            {
                Transform root = transform;
                while (root.parent != null)
                    root = root.parent;
                return new Scene(!root.gameObject.mIsAsset && !mDestroyed);
            }
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        bool mIsAsset;

        internal override bool IsActiveInScene() { return activeInHierarchy; }

        /// <summary>A prefab: its behaviours don't run and scene searches pass it by.</summary>
        internal void MarkAsAsset() { mIsAsset = true; }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value)
                return;
            List<MonoBehaviour> before = BehavioursInChildren().Where(b => b.isActiveAndEnabled).ToList();
            mActiveSelf = value;
            foreach (MonoBehaviour behaviour in BehavioursInChildren())
            {
                if (value && behaviour.isActiveAndEnabled && !before.Contains(behaviour))
                    behaviour.Activated();
                else if (!value && before.Contains(behaviour))
                    behaviour.Deactivated();
            }
        }

        IEnumerable<MonoBehaviour> BehavioursInChildren()
        {
            return GetComponentsInChildren<MonoBehaviour>(true);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Calls the named method on every behaviour of this object, as input and other objects do.</summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour behaviour in mComponents.OfType<MonoBehaviour>().ToArray())
                behaviour.SendEngineMessage(methodName);
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.m_Type0) == null)
                    AddComponent(required.m_Type0);
            Component component = (Component)Activator.CreateInstance(type, true);
            component.mGameObject = this;
            component.name = name;
            mComponents.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
                behaviour.Activated();
            return component;
        }

        public T GetComponent<T>() { return mComponents.OfType<T>().FirstOrDefault(); }

        public Component GetComponent(Type type) { return mComponents.FirstOrDefault(type.IsInstanceOfType); }

        public T[] GetComponents<T>() { return mComponents.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                found.AddRange(mComponents.OfType<T>());
                foreach (Transform child in transform.Children)
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return found.ToArray();
        }

        internal void RemoveComponent(Component component) { mComponents.Remove(component); }

        /// <summary>
        /// A copy of this object and its children. Each component's serialised fields are copied;
        /// a field that refers to an object or component inside the copied hierarchy refers to its
        /// copy instead. Its behaviours wake once all of it is copied.
        /// </summary>
        internal GameObject Clone()
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(null, copies);
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
            {
                foreach (var field in Serialised.Fields(pair.Key.GetType()))
                {
                    object value = field.GetValue(pair.Key);
                    if (value is Object reference && copies.TryGetValue(reference, out Object mapped))
                        value = mapped;
                    field.SetValue(pair.Value, value);
                }
            }
            copy.SetActive(mActiveSelf);
            return copy;
        }

        GameObject CopyHierarchy(Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name);
            copy.SetActive(false);
            copy.transform.parent = parent;
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component component in mComponents.Skip(1))
            {
                // a component that another one required is there already
                Component added = copy.mComponents.FirstOrDefault(c => c.GetType() == component.GetType() && !copies.ContainsValue(c));
                copies[component] = added ?? copy.AddComponent(component.GetType());
            }
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Transform child in transform.Children)
                child.gameObject.CopyHierarchy(copy.transform, copies).SetActive(child.gameObject.mActiveSelf);
            return copy;
        }

        internal override void DestroyNow()
        {
            foreach (Transform child in transform.Children.ToArray())
                child.gameObject.DestroyNow();
            // the transform stays with its object: only a transform destroyed on its own is refused
            foreach (Component component in mComponents.Skip(1).ToArray())
                component.DestroyNow();
            transform.parent = null;
            base.DestroyNow();
        }
    }

    public struct Scene
    {
        readonly bool mLoaded;

        internal Scene(bool loaded) { mLoaded = loaded; }

        public bool isLoaded { get { return mLoaded; } }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }
        public Renderer renderer { get { return mGameObject.renderer; } }
        public Camera camera { get { return mGameObject.camera; } }

        public override string name { get { return mGameObject != null ? mGameObject.name : base.name; } set { if (mGameObject != null) mGameObject.name = value; else base.name = value; } }

        internal override bool IsActiveInScene() { return mGameObject.activeInHierarchy; }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInChildren<T>() { return mGameObject.GetComponentsInChildren<T>().FirstOrDefault(); }

        internal override void DestroyNow()
        {
            if (mDestroyed)
                return;
            if (this is Transform && !mGameObject.mDestroyed)
            {
                Debug.LogError("Can't destroy Transform component of '" + name + "'.");
                return;
            }
            if (this is MonoBehaviour behaviour)
                behaviour.Destroyed();
            mGameObject.RemoveComponent(this);
            base.DestroyNow();
        }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;

        public virtual bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value)
                    return;
                mEnabled = value;
                if (this is MonoBehaviour behaviour && gameObject.activeInHierarchy)
                {
                    if (value) behaviour.Activated(); else behaviour.Deactivated();
                }
            }
        }

        public bool isActiveAndEnabled { get { return mEnabled && gameObject.activeInHierarchy; } }
    }

    public class Transform : Component
    {
        Transform mParent;
        readonly List<Transform> mChildren = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal IReadOnlyList<Transform> Children { get { return mChildren; } }

        public Transform parent
        {
            get { return mParent; }
            // Only the parent link changes here, so the local values stay as they were and the
            // world position, rotation and scale move with the new parent. Unity's parent setter
            // does the opposite: it keeps the world pose and recomputes the local values.
            set
            {
                if (mParent != null)
                    mParent.mChildren.Remove(this);
                mParent = value;
                if (value != null)
                    value.mChildren.Add(this);
            }
        }

        public int childCount { get { return mChildren.Count; } }

        public Transform GetChild(int index) { return mChildren[index]; }
        /// <summary>The child of that name (Unity also takes a path).</summary>
        public Transform Find(string name) { return mChildren.FirstOrDefault(child => child.name == name); }

        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
            set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Quaternion r = rotation;
            Vector3 local = Quaternion.Inverse(r) * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }
    }

    /// <summary>The engine's messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy) are found by name.</summary>
    public partial class MonoBehaviour : Behaviour
    {
        bool mAwoken;
        internal bool mStarted;

        internal void Activated()
        {
            if (!mAwoken)
            {
                mAwoken = true;
                SendEngineMessage("Awake");
            }
            if (enabled && gameObject.activeInHierarchy)
                SendEngineMessage("OnEnable");
        }

        internal void Deactivated() { SendEngineMessage("OnDisable"); }

        internal void Destroyed()
        {
            if (isActiveAndEnabled)
                Deactivated();
            if (mAwoken)
                SendEngineMessage("OnDestroy");
        }

    }
}
