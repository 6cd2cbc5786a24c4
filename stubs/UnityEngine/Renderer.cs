// Stand-in for the Unity engine's Renderer: the component that draws its object with a material.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material { get; set; }
    }
}
