// Stand-in for the Unity engine's Texture: an image asset known by its name.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
