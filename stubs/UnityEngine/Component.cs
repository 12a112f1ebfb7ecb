// Stand-in for Unity's Component, Behaviour, Transform and RectTransform (engine not available here): hierarchy and lookups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectField;

        public GameObject gameObject => gameObjectField;
        public Transform transform => gameObjectField.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        /// The object itself is always searched, as Unity documents; its children as GetComponentsInChildren does.
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponents<T>().Concat(GetComponentsInChildren<T>(includeInactive)).FirstOrDefault();

        /// Depth-first, this object first; inactive objects only when asked, like Unity.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
            {
                return;
            }
            found.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform child in t.children)
            {
                Collect(child, includeInactive, found);
            }
        }

        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        internal bool awoken, enabledState;

        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField != value)
                {
                    enabledField = value;
                    EngineHost.RefreshComponent(this);
                }
            }
        }

        public bool isActiveAndEnabled => enabledField && gameObject.activeInHierarchy;
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentField;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // Only the parents' positions are added up, so a parent's rotation and scale do not
            // move or scale the child here, unlike Unity, where the world position goes through
            // the whole parent transform.
            get => parentField == null ? localPosition : parentField.position + localPosition;
            set => localPosition = parentField == null ? value : value - parentField.position;
        }

        /// <summary>
        /// The rotation is the local one, with the parents' rotations left out, unlike Unity, where
        /// rotation is the world rotation.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }

        public Transform parent { get => parentField; set => SetParent(value); }
        public Transform root => parentField == null ? this : parentField.root;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            int sceneHandle = root.gameObject.sceneHandle;
            parentField?.children.Remove(this);
            parentField = newParent;
            newParent?.children.Add(this);
            // Only the world position is kept, while local rotation and scale stay as they were,
            // unlike Unity, which also keeps the world rotation and scale.
            if (worldPositionStays)
            {
                position = world;
            }
            if (newParent == null)
            {
                gameObject.sceneHandle = sceneHandle;
            }
            EngineHost.RefreshTree(gameObject);
        }

        void SetSiblingIndex(int index)
        {
            if (parentField != null)
            {
                parentField.children.Remove(this);
                parentField.children.Insert(Math.Clamp(index, 0, parentField.children.Count), this);
            }
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        /// A child by name or path "A/B" (inactive ones too).
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        /// Turns by Euler angles in local space.
        public void Rotate(Vector3 eulers)
        {
            Quaternion q = localRotation;
            if (q.x == 0f && q.y == 0f && q.z == 0f && q.w == 0f)
            {
                q = Quaternion.identity;
            }
            localRotation = q * Quaternion.Euler(eulers);
        }

        /// Takes over the place in the hierarchy of the Transform this one replaces.
        internal void CopyHierarchy(Transform old)
        {
            parentField = old.parentField;
            if (parentField != null)
            {
                parentField.children[parentField.children.IndexOf(old)] = this;
            }
            children.AddRange(old.children);
            foreach (Transform c in children)
            {
                c.parentField = this;
            }
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
        }

        internal void SetParentQuiet(Transform newParent)
        {
            parentField = newParent;
            newParent.children.Add(this);
        }

        internal void Detach()
        {
            parentField?.children.Remove(this);
            parentField = null;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            // It maps straight onto localPosition, so anchors play no part, unlike Unity, where
            // anchoredPosition is measured from the anchor reference point.
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        /// <summary>
        /// The size is always sizeDelta, unlike Unity, where rect only equals sizeDelta when the
        /// anchors meet at one point.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }
}
