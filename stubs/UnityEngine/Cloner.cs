// Stand-in for the Unity engine (UnityEngine): Instantiate's deep copy of a game object hierarchy.
// Public and [SerializeField] fields are copied; references to objects inside the copied hierarchy
// are pointed at their copies, and lists and arrays get their own copies, as Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class GameObjectCloner
    {
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Shell(original, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Value is GameObject go && go.transform.parent == null) EngineHost.ActiveChanged(go, false);
            return copy;
        }

        static GameObject Shell(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            copy.SetActiveSilently(false);
            map[original] = copy;
            map[original.transform] = copy.transform;
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.mGameObject = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in original.transform.children) Shell(child.gameObject, copy.transform, map);
            copy.SetActiveSilently(original.activeSelf);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // A field that holds an instance of a plain class, rather than an Object, array or
            // generic list, is handed back as is, so the original and the copy share one instance;
            // Unity's serializer gives the copy its own instance of a serializable class.
            return value;
        }
    }
}
