// Stand-in for the Unity engine (UnityEngine): objects, game objects, transforms and components,
// with Unity's rule that a destroyed object compares equal to null. Written for this project's
// scripts only; it renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string mName = string.Empty;

        public virtual string name { get { return mName; } set { mName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && destroyed); }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        /// <summary>
        /// This gives only the name; Unity's Object.ToString also puts the type name after it in
        /// parentheses, as in "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>Destroys the object at the end of the frame, as Unity does.</summary>
        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null)) EngineHost.QueueDestroy(obj);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineHost.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectOfType(typeof(T)) as T; }

        /// <summary>Deep copy of a game object's hierarchy (or of a component's object) with the
        /// components' public and serialized fields; references inside the copy point at the copy.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject go) return GameObjectCloner.Clone(go) as T;
            if (original is Component c)
            {
                GameObject copy = GameObjectCloner.Clone(c.gameObject);
                int index = c.gameObject.components.IndexOf(c);
                return copy.components[index] as T;
            }
            // Only game objects and components can be copied here, and anything else throws;
            // Unity's Instantiate also copies other objects, such as scriptable objects and
            // materials.
            throw new ArgumentException("Instantiate: unsupported object " + original);
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }
        public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(false); }
        public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (this is MonoBehaviour mb && mGameObject != null && mGameObject.activeInHierarchy && mb.awoken)
                    EngineHost.CallMessage(mb, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return mEnabled && mGameObject.activeInHierarchy; } }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform mTransform;
        bool mActiveSelf = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            this.components.Add(mTransform);
            EngineHost.Register(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return mActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return mActiveSelf && !destroyed && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            bool was = activeInHierarchy;
            mActiveSelf = value;
            EngineHost.ActiveChanged(this, was);
        }

        internal void SetActiveSilently(bool value) { mActiveSelf = value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.mGameObject = this;
            components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour mb) EngineHost.Activate(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components) if (c is T t && !c.destroyed) result.Add(t);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, result);
        }

        /// <summary>Calls the method of that name on every behaviour of this object, private ones too.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) EngineHost.CallMessage(mb, methodName, value);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        /// <summary>Finds an active object by name, or by a path of names separated by '/'.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in EngineHost.AllObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[0]) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform mParent;

        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            Vector3 worldScale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            if (mParent != null) mParent.children.Remove(this);
            mParent = newParent;
            if (mParent != null) mParent.children.Add(this);
            // Only world position and scale are kept: localRotation is left as it was, so with a
            // rotated new or old parent the world rotation changes; Unity's SetParent with
            // worldPositionStays also keeps the world rotation.
            if (worldPositionStays)
            {
                position = world;
                Vector3 ps = mParent != null ? mParent.lossyScale : Vector3.one;
                localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            EngineHost.ActiveChanged(gameObject, was);
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 ps = mParent != null ? mParent.lossyScale : Vector3.one;
                return new Vector3(localScale.x * ps.x, localScale.y * ps.y, localScale.z * ps.z);
            }
        }

        /// <summary>World position: the parents' offsets and scales applied (rotation is not rendered here).</summary>
        public Vector3 position
        {
            get
            {
                if (mParent == null) return localPosition;
                Vector3 ps = mParent.lossyScale;
                return mParent.position + new Vector3(localPosition.x * ps.x, localPosition.y * ps.y, localPosition.z * ps.z);
            }
            set
            {
                if (mParent == null) { localPosition = value; return; }
                Vector3 ps = mParent.lossyScale;
                Vector3 d = value - mParent.position;
                localPosition = new Vector3(Div(d.x, ps.x), Div(d.y, ps.y), Div(d.z, ps.z));
            }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
        }

        /// <summary>Finds a child by name, or a descendant by a path of names separated by '/'.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                    if (child.name == part && !child.destroyed) { next = child; break; }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public Transform FindChild(string name) { return Find(name); }
    }
}
