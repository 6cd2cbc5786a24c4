// Stand-in for the Unity engine's Material: holds the texture it draws with.
namespace UnityEngine
{
    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }
}
