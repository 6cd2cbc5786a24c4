// Stand-in for the Unity engine's AudioClip: a named sound of a given length in seconds (the host sets both).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }
}
