// Stand-in for the Unity engine's Behaviour: a component that can be enabled; a script gets OnEnable/OnDisable as it changes.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                MonoBehaviour script = this as MonoBehaviour;
                if (script is not null)
                {
                    Lifecycle.EnabledChanged(script);
                }
            }
        }
    }
}
