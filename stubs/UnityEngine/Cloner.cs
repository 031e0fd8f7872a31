// Stand-in for the Unity engine (UnityEngine): Object.Instantiate — clones a hierarchy and its serialized fields as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component)) return (T)original.Copy();

            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            var root = Build(source, map, pairs);
            root.name = source.name + "(Clone)";
            foreach (var (from, to) in pairs)
                foreach (var f in Fields(from.GetType()))
                    f.SetValue(to, Copy(f.GetValue(from), f.FieldType, map));
            if (parent != null)
            {
                root.transform.parentT = parent;
                parent.children.Add(root.transform);
            }
            Engine.Refresh(root);
            return (T)map[original];
        }

        // New objects and components (constructed, so field initializers run), not yet awake.
        static GameObject Build(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name) { layer = source.layer, active = source.active };
            map[source] = go;
            Transform from = source.transform, to = go.transform;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.localEulerAngles = from.localEulerAngles;
            ((RectTransform)to).sizeDelta = ((RectTransform)from).sizeDelta;
            foreach (var c in source.components)
            {
                if (c is Transform || c.dying) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in from.children)
            {
                var clone = Build(child.go, map, pairs).transform;
                clone.parentT = to;
                to.children.Add(clone);
            }
            return go;
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        // The fields Unity serializes: public or [SerializeField], instance, not readonly, not [NonSerialized], of a serializable type.
        static List<FieldInfo> Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(flags))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && Serializable(f.FieldType))
                        list.Add(f);
            return fieldCache[type] = list;
        }

        static bool Serializable(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
            // An array or List whose element type is itself an array or List passes this check
            // through the recursive call. Unity does not serialize such nested collections, but
            // this stub counts them as serializable, so Instantiate copies them into the clone.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return !t.IsAbstract && !t.IsInterface && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
        }

        // Unity objects inside the clone map to their clones; arrays, lists and serializable classes are copied anew.
        static object Copy(object value, Type type, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var clone) ? clone : o;
                case string _: return value;
                case Events.UnityEventBase e: return e.CloneWith(map);
                case Array a:
                {
                    var element = type.GetElementType();
                    var copy = Array.CreateInstance(element, a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), element, map), i);
                    return copy;
                }
                case IList l when type.IsGenericType:
                {
                    var element = type.GetGenericArguments()[0];
                    var copy = (IList)Activator.CreateInstance(type);
                    foreach (var x in l) copy.Add(Copy(x, element, map));
                    return copy;
                }
            }
            if (type.IsPrimitive || type.IsEnum) return value;
            // A struct arrives boxed (already a copy); a class is made anew.
            var result = type.IsValueType ? value : Activator.CreateInstance(type, true);
            foreach (var f in Fields(type)) f.SetValue(result, Copy(f.GetValue(value), f.FieldType, map));
            return result;
        }
    }
}
