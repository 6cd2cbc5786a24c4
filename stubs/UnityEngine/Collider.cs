// Stand-in for the Unity engine's Collider: a trigger volume that is on or off (the host sends the trigger messages).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
}
