/*
 * Holds one screw's nut state and its nut, which FlatTureNut and FlatTyreWrench set.
 */
using UnityEngine;

public class FlatTyreScrew : MonoBehaviour
{

    public enum State
    {
        HaveNut,
        HavntNut
    }

    public State CurrentState;
    public Transform MyTransform;
    public FlatTureNut MyNut;
}
