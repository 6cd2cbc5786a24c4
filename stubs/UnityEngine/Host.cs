// Stand-in for the Unity engine's player: builds scenes, runs frames with a fixed delta time and delivers input and
// messages; the example program and the tests drive the engine through it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static bool inFrame;
        internal static int frameCount;
        internal static double timeAccumulated;
        private static readonly List<MonoBehaviour> _deferred = new List<MonoBehaviour>();
        private static readonly List<Object> _destroyQueue = new List<Object>();
        private static readonly List<Invocation> _invokes = new List<Invocation>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static int _buildDepth;
        private static int _dispatching;

        private sealed class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
        }

        internal static bool Building
        {
            get { return _buildDepth > 0; }
        }

        // A frame, a Build or its Awake calls are running: scene loads wait for the end of the frame.
        internal static bool Busy
        {
            get { return inFrame || _buildDepth > 0 || _dispatching > 0; }
        }

        // Runs build with lifecycle messages held back; then Awake and OnEnable go, in creation order, to every script
        // created inside whose object is active in the hierarchy. Inactive ones wake when first activated.
        public static void Build(Action build)
        {
            _buildDepth++;
            try
            {
                build();
            }
            finally
            {
                _buildDepth--;
            }
            if (_buildDepth > 0)
            {
                return;
            }
            MonoBehaviour[] created = _deferred.ToArray();
            _deferred.Clear();
            foreach (MonoBehaviour script in created)
            {
                script.deferred = false;
            }
            _dispatching++;
            try
            {
                foreach (MonoBehaviour script in created)
                {
                    if (!script.destroyed && script._gameObject.activeInHierarchy)
                    {
                        Lifecycle.Wake(script);
                    }
                }
            }
            finally
            {
                _dispatching--;
            }
            if (!inFrame)
            {
                FlushDestroys();
            }
        }

        // Keeps root and its children out of the scene as a prefab: no messages, not listed, kept through scene
        // loads; Instantiate makes live copies of it. Call it before adding the scripts (or inside Build).
        public static GameObject Prefab(GameObject root)
        {
            bool was = root.activeInHierarchy;
            root.isAsset = true;
            if (was)
            {
                Lifecycle.Deactivated(root);
            }
            return root;
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Ceiling(seconds / FrameTime - 1e-4));
        }

        // The key is down in the next frame and held for frames frames.
        public static void PressKey(KeyCode key, int frames = 1)
        {
            Input.Press(key, frames);
        }

        // phase: down, drag or up. Sets Input.mousePosition and sends OnMouseDown/Drag/Up to the target's scripts.
        public static void SendMouse(GameObject target, string phase, Vector3 point)
        {
            string message;
            switch (phase)
            {
                case "down":
                    message = "OnMouseDown";
                    break;
                case "drag":
                    message = "OnMouseDrag";
                    break;
                case "up":
                    message = "OnMouseUp";
                    break;
                default:
                    throw new ArgumentException("Mouse phase must be down, drag or up: " + phase);
            }
            Input.mousePosition = point;
            SendToObject(target, message, null, null);
        }

        // As in Unity, trigger messages reach disabled scripts too (not those of inactive objects).
        public static void SendTriggerEnter(GameObject target, Collider other)
        {
            SendToObject(target, "OnTriggerEnter", typeof(Collider), other);
        }

        public static void SendTriggerExit(GameObject target, Collider other)
        {
            SendToObject(target, "OnTriggerExit", typeof(Collider), other);
        }

        public static void SendApplicationFocus(bool focus)
        {
            foreach (MonoBehaviour script in scripts.ToArray())
            {
                if (IsLive(script))
                {
                    Lifecycle.Send(script, "OnApplicationFocus", typeof(bool), focus);
                }
            }
        }

        // Calls the method of that name on every script of the target, with arg if it takes one (as animation events do).
        public static void SendMessage(GameObject target, string method, object arg = null)
        {
            bool received = false;
            // Inactive objects are not skipped here, whereas Unity's SendMessage sends nothing to
            // an inactive object.
            foreach (Component c in target.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed)
                {
                    continue;
                }
                object[] args;
                MethodInfo m = FindReceiver(c.GetType(), method, arg, out args);
                if (m != null)
                {
                    received = true;
                    Lifecycle.Call(c, m, args);
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + method + " has no receiver!");
            }
        }

        // Every live object in the scene, in creation order (prefabs are not in the scene).
        public static IEnumerable<GameObject> AllGameObjects()
        {
            List<GameObject> live = new List<GameObject>();
            foreach (GameObject go in objects)
            {
                if (!go.destroyed && !go.InAsset())
                {
                    live.Add(go);
                }
            }
            return live;
        }

        public static GameObject Find(string name)
        {
            // Inactive objects match too, whereas Unity's GameObject.Find returns only active
            // ones.
            foreach (GameObject go in AllGameObjects())
            {
                if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }

        // Destroys every object (kept and prefabs too) with their OnDisable/OnDestroy, and sets the engine back to its start.
        public static void Reset()
        {
            inFrame = false;
            _buildDepth = 0;
            _dispatching = 0;
            for (int pass = 0; pass < 3 && objects.Count > 0; pass++)
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (!go.destroyed && go._transform._parent is null)
                    {
                        Lifecycle.DestroyNow(go);
                    }
                }
                FlushDestroys();
            }
            objects.Clear();
            scripts.Clear();
            _deferred.Clear();
            _destroyQueue.Clear();
            _invokes.Clear();
            _coroutines.Clear();
            Triggers.Clear();
            frameCount = 0;
            timeAccumulated = 0;
            Time.timeScale = 1f;
            Input.Clear();
            SceneManager.Clear();
            Application.Clear();
            Screen.sleepTimeout = -2;
            QualitySettings.SetQualityLevel(0);
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Register(MonoBehaviour script)
        {
            scripts.Add(script);
            if (Building)
            {
                script.deferred = true;
                _deferred.Add(script);
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!_destroyQueue.Contains(obj))
            {
                _destroyQueue.Add(obj);
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            _invokes.Add(new Invocation { target = target, method = method, due = timeAccumulated + delay });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            _invokes.RemoveAll(i => i.target == target && i.method == method);
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return _invokes.Exists(i => i.target == target && i.method == method);
        }

        internal static void AddCoroutine(Coroutine coroutine)
        {
            _coroutines.Add(coroutine);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in _coroutines)
            {
                if (ReferenceEquals(c.owner, owner))
                {
                    c.done = true;
                }
            }
        }

        // Single scene load: every root object not kept with DontDestroyOnLoad (and not a prefab) goes now.
        internal static void DestroyScene()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go._transform._parent is null && !go.keepOnLoad && !go.isAsset)
                {
                    Lifecycle.DestroyNow(go);
                }
            }
            FlushDestroys();
        }

        /// <summary>
        /// Unlike Unity's player loop, this frame never sends FixedUpdate: it runs Start, the
        /// trigger step, Update, coroutines, invokes and LateUpdate, then the queued destroys and
        /// any pending scene load.
        /// </summary>
        private static void Frame()
        {
            inFrame = true;
            frameCount++;
            timeAccumulated += Time.deltaTime;
            Input.BeginFrame();
            MonoBehaviour[] all = scripts.ToArray();
            foreach (MonoBehaviour script in all)
            {
                if (!script.started && IsLive(script))
                {
                    script.started = true;
                    Lifecycle.Send(script, "Start");
                }
            }
            Triggers.Step();
            foreach (MonoBehaviour script in all)
            {
                if (script.started && IsLive(script))
                {
                    Lifecycle.Send(script, "Update");
                }
            }
            RunCoroutines();
            RunInvokes();
            foreach (MonoBehaviour script in all)
            {
                if (script.started && IsLive(script))
                {
                    Lifecycle.Send(script, "LateUpdate");
                }
            }
            Input.EndFrame();
            FlushDestroys();
            inFrame = false;
            SceneManager.ApplyPending();
        }

        private static bool IsLive(MonoBehaviour script)
        {
            return !script.destroyed && script.awoken && script._enabled && script._gameObject.activeInHierarchy;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in _coroutines.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                if (c.owner.destroyed)
                {
                    c.done = true;
                    continue;
                }
                if (c.Ready())
                {
                    c.Step();
                }
            }
            _coroutines.RemoveAll(c => c.done);
        }

        // Due invokes in the order they fall due; the method is looked up by name when it is called.
        private static void RunInvokes()
        {
            List<Invocation> due = new List<Invocation>();
            foreach (Invocation i in _invokes)
            {
                if (i.due <= timeAccumulated + 1e-6)
                {
                    due.Add(i);
                }
            }
            if (due.Count == 0)
            {
                return;
            }
            _invokes.RemoveAll(i => due.Contains(i));
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (Invocation i in due)
            {
                if (i.target.destroyed)
                {
                    continue;
                }
                MethodInfo m = Lifecycle.FindMethod(i.target.GetType(), i.method);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
                    continue;
                }
                Lifecycle.Call(i.target, m, null);
            }
        }

        private static void FlushDestroys()
        {
            while (_destroyQueue.Count > 0)
            {
                Object obj = _destroyQueue[0];
                _destroyQueue.RemoveAt(0);
                Lifecycle.DestroyNow(obj);
            }
            objects.RemoveAll(o => o.destroyed);
            scripts.RemoveAll(s => s.destroyed);
        }

        private static void SendToObject(GameObject target, string message, Type parameter, object arg)
        {
            if (!Object.IsAlive(target) || !target.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in target.components.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script is null || script.destroyed || !script.awoken)
                {
                    continue;
                }
                if (parameter == null)
                {
                    Lifecycle.Send(script, message);
                }
                else
                {
                    Lifecycle.Send(script, message, parameter, arg);
                }
            }
        }

        // A one-parameter method that takes arg is preferred; otherwise one without parameters.
        private static MethodInfo FindReceiver(Type type, string method, object arg, out object[] args)
        {
            MethodInfo noParameter = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name != method)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
                    {
                        args = new object[] { arg };
                        return m;
                    }
                    if (ps.Length == 0 && noParameter == null)
                    {
                        noParameter = m;
                    }
                }
            }
            args = null;
            return noParameter;
        }
    }
}
