// Stand-in for the Unity engine's BoxCollider: a box-shaped collider of a given size (Unity's default 1x1x1).
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
    }
}
