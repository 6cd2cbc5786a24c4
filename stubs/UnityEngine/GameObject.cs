// Stand-in for the Unity engine's GameObject: an object in the scene with a Transform, components and an active state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform _transform;
        internal bool _activeSelf = true;
        internal bool keepOnLoad;
        internal bool isAsset;
        private string _tag = "Untagged";

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool rectTransform)
        {
            this.name = name;
            _transform = rectTransform ? new RectTransform() : new Transform();
            Attach(_transform);
            Host.Register(this);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public string tag
        {
            get { return _tag; }
            // Any string is stored here, whereas Unity throws when the tag is not defined in its
            // tag manager.
            set { _tag = value; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        // False for a prefab kept out of the scene (Host.Prefab) and everything under it.
        public bool activeInHierarchy
        {
            get { return !InAsset() && ActiveChain(); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            if (was != now)
            {
                if (now)
                {
                    Lifecycle.Activated(this);
                }
                else
                {
                    Lifecycle.Deactivated(this);
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Adds the components its [RequireComponent] types name first; a RectTransform replaces the Transform.
        internal Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(_transform is RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                }
                return _transform;
            }
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (required.m_Type0 != null && GetComponent(required.m_Type0) is null)
                {
                    AddComponent(required.m_Type0);
                }
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            MonoBehaviour script = c as MonoBehaviour;
            if (script is not null)
            {
                Host.Register(script);
                if (!Host.Building && activeInHierarchy)
                {
                    Lifecycle.Wake(script);
                }
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        // This object and its children, depth first; objects that are switched off are left out, as in Unity.
        internal T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            if (ActiveChain())
            {
                Collect(this, found);
            }
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found)
        {
            foreach (Component c in go.components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in go._transform.children)
            {
                if (child._gameObject._activeSelf)
                {
                    Collect(child._gameObject, found);
                }
            }
        }

        internal void Attach(Component c)
        {
            c._gameObject = this;
            components.Add(c);
        }

        private void ReplaceTransform(Transform replacement)
        {
            Transform old = _transform;
            replacement._gameObject = this;
            replacement._parent = old._parent;
            replacement._localPosition = old._localPosition;
            replacement._localRotation = old._localRotation;
            replacement._localScale = old._localScale;
            replacement.children.AddRange(old.children);
            foreach (Transform child in replacement.children)
            {
                child._parent = replacement;
            }
            if (old._parent is not null)
            {
                List<Transform> siblings = old._parent.children;
                siblings[siblings.IndexOf(old)] = replacement;
            }
            components[components.IndexOf(old)] = replacement;
            _transform = replacement;
            old.destroyed = true;
        }

        internal bool ActiveChain()
        {
            for (Transform t = _transform; t is not null; t = t._parent)
            {
                if (!t._gameObject._activeSelf)
                {
                    return false;
                }
            }
            return true;
        }

        internal bool InAsset()
        {
            for (Transform t = _transform; t is not null; t = t._parent)
            {
                if (t._gameObject.isAsset)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
