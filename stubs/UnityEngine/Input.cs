// Stand-in for the Unity engine's Input: a key the host presses is down in its first frame and held for the frames it
// asked for; the pointer position the host set.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> _next = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        // The frames each pressed key is still held for.
        private static readonly Dictionary<KeyCode, int> _frames = new Dictionary<KeyCode, int>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return _down.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return _held.Contains(key);
        }

        internal static void Press(KeyCode key, int frames)
        {
            _next.Add(key);
            _frames[key] = frames;
        }

        internal static void BeginFrame()
        {
            _down.Clear();
            _down.UnionWith(_next);
            _next.Clear();
            _held.UnionWith(_frames.Keys);
            foreach (KeyCode key in _held)
            {
                if (--_frames[key] == 0)
                    _frames.Remove(key);
            }
        }

        internal static void EndFrame()
        {
            _down.Clear();
            _held.Clear();
        }

        internal static void Clear()
        {
            _next.Clear();
            _down.Clear();
            _held.Clear();
            _frames.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
