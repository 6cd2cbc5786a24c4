using System;
using UnityEngine;

// Turns the pointer on this object into touches (pointer id 0).
public class TouchPad : MonoBehaviour
{
    public event Action<int, Vector3, TouchPhase> OnTouch;

    void OnMouseDown()
    {
        Touch(TouchPhase.Began);
    }

    void OnMouseDrag()
    {
        Touch(TouchPhase.Moved);
    }

    void OnMouseUp()
    {
        Touch(TouchPhase.Ended);
    }

    void Touch(TouchPhase phase)
    {
        if (OnTouch != null) OnTouch(0, Input.mousePosition, phase);
    }
}
