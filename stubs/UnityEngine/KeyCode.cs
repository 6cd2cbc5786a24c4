// Stand-in for the Unity engine's KeyCode: the keys the scripts check, with Unity's numbers.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        C = 99,
        E = 101,
        Q = 113,
        R = 114,
        T = 116,
        W = 119,
        X = 120,
        Z = 122,
        RightArrow = 275,
        LeftArrow = 276
    }
}
