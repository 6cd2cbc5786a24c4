// Stand-in for the Unity engine's Object: name, Instantiate, Destroy at the end of the frame, and Unity's rule that a destroyed object == null.
namespace UnityEngine
{
    public class Object
    {
        private string _name = "";
        internal bool destroyed;

        // A component shares its GameObject's name, as in Unity.
        public string name
        {
            get
            {
                Component c = this as Component;
                return c != null && c.gameObject is not null ? c.gameObject.name : _name;
            }
            set
            {
                Component c = this as Component;
                if (c != null && c.gameObject is not null)
                {
                    c.gameObject.name = value;
                }
                else
                {
                    _name = value;
                }
            }
        }

        // A GameObject goes with its children; a Component is removed from its GameObject. Applied at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (!IsAlive(obj))
            {
                return;
            }
            Host.QueueDestroy(obj);
        }

        // Keeps the object's root (and so the object) through single scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go is null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (!IsAlive(go))
            {
                return;
            }
            Transform t = go.transform;
            while (t._parent is not null)
            {
                t = t._parent;
            }
            t.gameObject.keepOnLoad = true;
        }

        // A GameObject or Component is copied with its object, children, components and their field values; references
        // into the copied hierarchy point to the copies. The copy sits at the scene root where the original is in the world.
        public static T Instantiate<T>(T original) where T : Object
        {
            if (!IsAlive(original))
            {
                throw new System.ArgumentException("The Object you want to instantiate is null.");
            }
            return (T)Cloner.Clone(original);
        }

        public static implicit operator bool(Object exists)
        {
            return IsAlive(exists);
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xAlive = IsAlive(x);
            bool yAlive = IsAlive(y);
            if (!xAlive || !yAlive)
            {
                return xAlive == yAlive;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        internal static bool IsAlive(Object o)
        {
            return o is not null && !o.destroyed;
        }
    }
}
