// Stand-in for the Unity engine's Rigidbody: only whether physics moves the object (isKinematic: it doesn't).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }
}
