// Stand-in for the Unity engine's MeshFilter: the component holding its object's mesh.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }
}
