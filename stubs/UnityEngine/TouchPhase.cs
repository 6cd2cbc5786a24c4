// Stand-in for the Unity engine's TouchPhase: the stages of one touch.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }
}
