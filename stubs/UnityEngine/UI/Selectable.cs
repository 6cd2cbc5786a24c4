// Stand-in for Unity UI's Selectable: the base of controls the user can press or edit, when interactable.
namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }
}
