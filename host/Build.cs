// The compact helper the scene builders use: one call makes a path of objects with components.
using System;
using UnityEngine;

namespace Host
{
    static class Build
    {
        /// <summary>A root object with the given components.</summary>
        public static GameObject Root(string name, params Type[] components) => Add(new GameObject(name), components);

        /// <summary>Makes each object of a slash-separated path below parent (reusing the ones there) and adds the components to the last.</summary>
        public static GameObject Make(GameObject parent, string path, params Type[] components)
        {
            Transform at = parent.transform;
            foreach (string name in path.Split('/'))
            {
                Transform next = at.Find(name);
                if (next == null)
                {
                    next = new GameObject(name).transform;
                    next.SetParent(at, false);
                }
                at = next;
            }
            return Add(at.gameObject, components);
        }

        /// <summary>The component T on the object at path below parent, made where missing.</summary>
        public static T Make<T>(GameObject parent, string path) where T : Component
        {
            GameObject obj = Make(parent, path);
            return obj.GetComponent<T>() ?? obj.AddComponent<T>();
        }

        static GameObject Add(GameObject obj, Type[] components)
        {
            foreach (Type type in components)
                if (obj.GetComponent(type) == null) obj.AddComponent(type);
            return obj;
        }
    }
}
