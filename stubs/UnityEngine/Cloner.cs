// Stand-in for the Unity engine's object copying behind Instantiate: copies a GameObject hierarchy with its components
// and their serialized field values, pointing references inside the copied hierarchy to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private const int MaxDepth = 10;

        // original is a GameObject or a Component; returns its copy.
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> sources = new List<Component>();
            GameObject root = CopyTree(source, null, map, sources);
            foreach (Component c in sources)
            {
                CopyFields(c, (Component)map[c], map);
            }
            // At the scene root, where the original is in the world.
            root.name = source.name + "(Clone)";
            root._transform._localPosition = source._transform.position;
            root._transform._localRotation = source._transform.rotation;
            if (!Host.Building && root.activeInHierarchy)
            {
                Lifecycle.Activated(root);
            }
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject copy = new GameObject(source.name, source._transform is RectTransform);
            copy._activeSelf = source._activeSelf;
            copy.tag = source.tag;
            map[source] = copy;
            map[source._transform] = copy._transform;
            sources.Add(source._transform);
            if (parent is not null)
            {
                copy._transform._parent = parent;
                parent.children.Add(copy._transform);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component added = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(added);
                map[c] = added;
                sources.Add(c);
                if (added is MonoBehaviour)
                {
                    Host.Register((MonoBehaviour)added);
                }
            }
            foreach (Transform child in source._transform.children)
            {
                CopyTree(child._gameObject, copy._transform, map, sources);
            }
            return copy;
        }

        // Engine components keep all their state; scripts their serialized fields (public, not [NonSerialized], of a type
        // Unity serializes), as Unity's copy does.
        private static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            Transform st = source as Transform;
            if (st is not null)
            {
                Transform ct = (Transform)copy;
                ct._localPosition = st._localPosition;
                ct._localRotation = st._localRotation;
                ct._localScale = st._localScale;
                if (st is RectTransform)
                {
                    ((RectTransform)ct).sizeDelta = ((RectTransform)st).sizeDelta;
                }
                return;
            }
            if (source is Behaviour)
            {
                ((Behaviour)copy)._enabled = ((Behaviour)source)._enabled;
            }
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (engine)
                    {
                        f.SetValue(copy, CopyEngineValue(f.GetValue(source), map));
                    }
                    else if (IsSerialized(f))
                    {
                        f.SetValue(copy, CopyValue(f.GetValue(source), map, 0));
                    }
                }
            }
        }

        private static bool IsSerialized(FieldInfo f)
        {
            // Only public fields pass this test, so a private field marked [SerializeField] keeps
            // its default value in the copy, whereas Unity copies such fields too.
            return f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && !f.IsLiteral && IsSerializableType(f.FieldType);
        }

        private static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == typeof(Object).Assembly)
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableElement(t.GetGenericArguments()[0]);
            }
            return !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
                && t.Namespace != "System" && !(t.Namespace ?? "").StartsWith("System.");
        }

        private static bool IsSerializableElement(Type t)
        {
            return !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializableType(t);
        }

        // Objects inside the copy map to their copies; arrays, lists and [Serializable] classes are copied.
        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            Object obj = value as Object;
            if (obj is not null)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            Type t = value.GetType();
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map, depth));
                }
                return copy;
            }
            if (t.IsValueType || value is string || t.Assembly == typeof(Object).Assembly)
            {
                return value;
            }
            if (depth >= MaxDepth)
            {
                return null;
            }
            object instance = Activator.CreateInstance(t, true);
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
            {
                foreach (FieldInfo f in bt.GetFields(Declared))
                {
                    if (IsSerialized(f))
                    {
                        f.SetValue(instance, CopyValue(f.GetValue(value), map, depth + 1));
                    }
                }
            }
            return instance;
        }

        // Engine state: Objects map as above; arrays and lists are copied element by element, other collections as a whole.
        private static object CopyEngineValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType || value is Delegate)
            {
                return value;
            }
            Object obj = value as Object;
            if (obj is not null)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            Type t = value.GetType();
            if (value is Array || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                return CopyValue(value, map, 0);
            }
            if (t.IsGenericType && t.Namespace == "System.Collections.Generic")
            {
                return Activator.CreateInstance(t, value);
            }
            return value;
        }
    }
}
