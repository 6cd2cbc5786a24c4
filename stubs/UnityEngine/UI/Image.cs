// Stand-in for Unity UI's Image: shows a sprite.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }
}
