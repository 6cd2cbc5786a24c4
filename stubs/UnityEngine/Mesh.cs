// Stand-in for the Unity engine's Mesh: only its bounds, which the host sets.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Bounds bounds { get; set; }
    }
}
