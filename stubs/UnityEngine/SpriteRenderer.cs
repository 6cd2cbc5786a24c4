// Stand-in for the Unity engine's SpriteRenderer: draws a sprite tinted by color (white by default).
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }
}
