// Stand-in for the Unity engine's Input: keys the host pressed are down during one frame; the pointer position the host set.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> _next = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return _down.Contains(key);
        }

        // A key the host presses is held for that one frame.
        public static bool GetKey(KeyCode key)
        {
            return _down.Contains(key);
        }

        internal static void Press(KeyCode key)
        {
            _next.Add(key);
        }

        internal static void BeginFrame()
        {
            _down.Clear();
            _down.UnionWith(_next);
            _next.Clear();
        }

        internal static void EndFrame()
        {
            _down.Clear();
        }

        internal static void Clear()
        {
            _next.Clear();
            _down.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
