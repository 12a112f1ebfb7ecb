// Stand-in for Unity's Instantiate copying (engine not available here): deep copy of an object tree by serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        /// Copies a GameObject tree (or a component's tree, or an asset); references into the tree point at the copies.
        internal static Object Clone(Object original, Transform parent, Action<Transform> place = null)
        {
            if (original is Material mat)
            {
                return new Material(mat) { name = mat.name + "(Clone)" };
            }
            GameObject source = original is Component comp ? comp.gameObject : original as GameObject;
            if (source == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null or cannot be instantiated.");
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            if (parent != null)
            {
                copy.transform.SetParentQuiet(parent);
            }
            place?.Invoke(copy.transform);
            EngineHost.RefreshTree(copy);
            return original is Component ? map[original] : copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var first = (Transform)Activator.CreateInstance(source.transform.GetType(), true);
            var go = new GameObject(source.name, first) { tag = source.tag };
            go.SetActiveQuiet(source.activeSelf);
            map[source] = go;
            map[source.transform] = first;
            first.localPosition = source.transform.localPosition;
            first.localRotation = source.transform.localRotation;
            first.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParentQuiet(first);
            }
            return go;
        }

        static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly;

        /// The fields Unity would serialize: public or [SerializeField], not static/readonly/[NonSerialized];
        /// engine types (this assembly) keep all their instance state except delegates.
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                && t != typeof(Transform) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    if (IsEngineType(t) || f.IsPublic || f.IsDefined(typeof(SerializeField)))
                    {
                        yield return f;
                    }
                }
            }
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b)
            {
                ((Behaviour)to).enabledField = b.enabledField;
            }
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                object v = f.GetValue(from);
                if (Copyable(f.FieldType, f.DeclaringType))
                {
                    f.SetValue(to, CopyValue(v, map, 0));
                }
            }
        }

        static bool Copyable(Type t, Type owner)
        {
            if (t.IsArray)
            {
                return Copyable(t.GetElementType(), owner);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Copyable(t.GetGenericArguments()[0], owner);
            }
            // Any struct counts as copyable, so a struct without [Serializable] keeps its values
            // in the clone, where Unity would not serialize it and would leave it at its default.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)
                || t.IsDefined(typeof(SerializableAttribute), false) || IsEngineType(owner) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                    return v;
                case Array a:
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                    {
                        na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                    }
                    return na;
                case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    if (!typeof(Delegate).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                    {
                        foreach (object item in list)
                        {
                            nl.Add(CopyValue(item, map, depth + 1));
                        }
                    }
                    return nl;
            }
            Type t = v.GetType();
            // Past nesting depth 8 the original object goes into the clone as is, so both trees
            // share it; Unity copies serializable classes by value instead.
            if (t.IsValueType || depth > 8 || !(t.IsDefined(typeof(SerializableAttribute), false) || IsEngineType(t)))
            {
                return v;
            }
            object copy = Activator.CreateInstance(t, true);
            foreach (FieldInfo f in Fields(t))
            {
                f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
            }
            return copy;
        }
    }
}
