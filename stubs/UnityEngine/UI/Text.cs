// Stand-in for Unity UI's Text: a label showing its text.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }
}
