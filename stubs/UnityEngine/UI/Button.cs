// Stand-in for Unity UI's Button: a pressable control (the host calls the method its OnClick names).
namespace UnityEngine.UI
{
    public class Button : Selectable
    {
    }
}
