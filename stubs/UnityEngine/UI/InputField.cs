// Stand-in for Unity UI's InputField: an editable text box (the host types into text).
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }
}
