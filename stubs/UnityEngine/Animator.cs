// Stand-in for the Unity engine's Animator: holds the parameters scripts set; no clips play. The host/tests read them back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        private Dictionary<string, float> _floats = new Dictionary<string, float>();
        private Dictionary<string, int> _ints = new Dictionary<string, int>();
        private HashSet<string> _triggers = new HashSet<string>();

        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return _bools.TryGetValue(name, out value) && value;
        }

        public void SetFloat(string name, float value)
        {
            _floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            return _floats.TryGetValue(name, out value) ? value : 0f;
        }

        public void SetInteger(string name, int value)
        {
            _ints[name] = value;
        }

        // A trigger stays set until a transition consumes it (here: GetTrigger).
        public void SetTrigger(string name)
        {
            _triggers.Add(name);
        }

        // True when the trigger was set; consumes it, as the transition it fires would.
        public bool GetTrigger(string name)
        {
            return _triggers.Remove(name);
        }
    }
}
