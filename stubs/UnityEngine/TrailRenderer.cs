// Stand-in for the Unity engine's TrailRenderer: time is how many seconds the trail lasts (Unity's default 5).
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
    }
}
