// Stand-in for the Unity engine's MeshRenderer: draws its object's mesh.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
