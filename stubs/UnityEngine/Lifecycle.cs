// Stand-in for the Unity engine's message dispatch: finds script messages by name (private or public, inherited) and
// sends Awake/OnEnable/OnDisable/OnDestroy as objects are created, switched on and off, and destroyed.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        private const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<(Type, string, Type), MethodInfo> _methods = new Dictionary<(Type, string, Type), MethodInfo>();

        // The method of that name on the script's class or its bases, with no parameter (parameter == null) or one of that type.
        internal static MethodInfo FindMethod(Type type, string name, Type parameter = null)
        {
            MethodInfo found;
            if (_methods.TryGetValue((type, name, parameter), out found))
            {
                return found;
            }
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (parameter == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType == parameter)
                    {
                        found = m;
                        break;
                    }
                }
            }
            _methods[(type, name, parameter)] = found;
            return found;
        }

        internal static void Send(MonoBehaviour script, string message)
        {
            Call(script, FindMethod(script.GetType(), message), null);
        }

        internal static void Send(MonoBehaviour script, string message, Type parameter, object arg)
        {
            Call(script, FindMethod(script.GetType(), message, parameter), new object[] { arg });
        }

        // An exception thrown by the script is logged, as Unity does, and does not stop the caller.
        internal static void Call(object target, MethodInfo method, object[] args)
        {
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        internal static void LogException(Exception e)
        {
            // Unity reports an exception thrown by a script through Debug.LogException, as an
            // exception entry; this stub logs the exception's text as an ordinary error message
            // instead.
            Debug.LogError(e.ToString());
        }

        // Awake once, then OnEnable if the script is enabled and its object active.
        internal static void Wake(MonoBehaviour script)
        {
            if (script.destroyed || script.deferred)
            {
                return;
            }
            if (!script.awoken)
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            if (script._enabled && !script.enableSent && !script.destroyed && script._gameObject.activeInHierarchy)
            {
                script.enableSent = true;
                Send(script, "OnEnable");
            }
        }

        // The object has become active in the hierarchy: its scripts and those of its active children wake.
        internal static void Activated(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (c is MonoBehaviour)
                {
                    Wake((MonoBehaviour)c);
                }
            }
            foreach (Transform child in go._transform.children.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (child._gameObject._activeSelf)
                {
                    Activated(child._gameObject);
                }
            }
        }

        // The object has become inactive: OnDisable to its scripts and those of its children; their coroutines stop.
        internal static void Deactivated(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script is null)
                {
                    continue;
                }
                Host.StopCoroutines(script);
                if (script.enableSent)
                {
                    script.enableSent = false;
                    Send(script, "OnDisable");
                }
            }
            foreach (Transform child in go._transform.children.ToArray())
            {
                if (child._gameObject._activeSelf)
                {
                    Deactivated(child._gameObject);
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour script)
        {
            if (script.deferred || !script.awoken || script.destroyed || !script._gameObject.activeInHierarchy)
            {
                return;
            }
            if (script._enabled && !script.enableSent)
            {
                script.enableSent = true;
                Send(script, "OnEnable");
            }
            else if (!script._enabled && script.enableSent)
            {
                script.enableSent = false;
                Send(script, "OnDisable");
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go is not null)
            {
                if (go.activeInHierarchy)
                {
                    Deactivated(go);
                }
                SendDestroy(go);
                if (go._transform._parent is not null)
                {
                    go._transform._parent.children.Remove(go._transform);
                }
                MarkDestroyed(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            Component c = obj as Component;
            MonoBehaviour script = obj as MonoBehaviour;
            if (script is not null)
            {
                Host.StopCoroutines(script);
                if (script.enableSent)
                {
                    script.enableSent = false;
                    Send(script, "OnDisable");
                }
                if (script.awoken)
                {
                    Send(script, "OnDestroy");
                }
            }
            if (c is not null)
            {
                c._gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        // OnDestroy goes to scripts that were awake.
        private static void SendDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script is not null && script.awoken && !script.destroyed)
                {
                    Send(script, "OnDestroy");
                }
            }
            foreach (Transform child in go._transform.children.ToArray())
            {
                SendDestroy(child._gameObject);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour)
                {
                    Host.StopCoroutines((MonoBehaviour)c);
                }
            }
            foreach (Transform child in go._transform.children)
            {
                MarkDestroyed(child._gameObject);
            }
        }
    }
}
