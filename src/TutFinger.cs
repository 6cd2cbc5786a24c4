/*
 * Slides a finger object over and over: Active stores both ends and places it at from, then Update
 * moves it toward to over MoveTime seconds and jumps back to from. Update does nothing until
 * Active has given both ends.
 */
using UnityEngine;

// The hint finger: in TwoPos it slides from one object to the other, again and again.
public class TutFinger : MonoBehaviour
{
    public enum State
    {
        TwoPos
    }

    public GameObject MyGameObject;
    public Transform MyTransform;
    public float MoveTime = 1;
    private Transform _from;
    private Transform _to;
    private float _t;

    public void Active(State state, Transform from, Transform to)
    {
        _from = from;
        _to = to;
        _t = 0;
        MyTransform.position = from.position;
        MyGameObject.SetActive(true);
    }

    public void Dective()
    {
        MyGameObject.SetActive(false);
    }

    void Update()
    {
        if (_from == null || _to == null)
            return;
        _t += Time.deltaTime;
        // With MoveTime 1, when _t reaches 1.2 it resets to 0 and the finger jumps back to from.
        if (_t > MoveTime)
            _t = 0;
        MyTransform.position = Vector3.Lerp(_from.position, _to.position, _t / MoveTime);
    }
}
