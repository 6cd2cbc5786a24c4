// Stand-in for the Unity engine's Sprite: an image asset known by its name.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
