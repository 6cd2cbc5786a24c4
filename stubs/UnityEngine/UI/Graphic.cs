// Stand-in for Unity UI's Graphic: the base of drawn UI elements, tinted by color (white by default).
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }
}
