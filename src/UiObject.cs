using UnityEngine;

// A touchable object: turns the engine's pointer messages into touch events while its group
// takes input. The pointer point (Input.mousePosition as the host sets it) is the world point
// touched; the mouse is touch index 0.
public class UiObject : MonoBehaviour
{
    public delegate void onTouchOrMouseDown(Vector3 pos, int index);
    public delegate void onTouchingOrHold(Vector3 pos, int index);
    public delegate void onDetouchOrMouseUp(Vector3 pos, int index);
    public delegate void onCancel(Vector3 pos, int index);

    public event onTouchOrMouseDown OnTouchOrMouseDownEvent;
    public event onTouchingOrHold OnTouchingOrHoldEvent;
    public event onDetouchOrMouseUp OnDetouchOrMouseUpEvent;
    public event onCancel OnCancelEvent;

    public UiGroups Group = UiGroups.General;

    private bool _touching;
    private Vector3 _lastPos;

    void OnMouseDown()
    {
        if (!InputManager.IsActive(Group))
            return;
        _touching = true;
        _lastPos = Input.mousePosition;
        if (OnTouchOrMouseDownEvent != null)
            OnTouchOrMouseDownEvent(_lastPos, 0);
    }

    void OnMouseDrag()
    {
        if (!_touching)
            return;
        _lastPos = Input.mousePosition;
        if (OnTouchingOrHoldEvent != null)
            OnTouchingOrHoldEvent(_lastPos, 0);
    }

    void OnMouseUp()
    {
        if (!_touching)
            return;
        _touching = false;
        _lastPos = Input.mousePosition;
        if (OnDetouchOrMouseUpEvent != null)
            OnDetouchOrMouseUpEvent(_lastPos, 0);
    }

    // A touch held while its group stops taking input is cancelled.
    void Update()
    {
        if (_touching && !InputManager.IsActive(Group))
        {
            _touching = false;
            if (OnCancelEvent != null)
                OnCancelEvent(_lastPos, 0);
        }
    }
}
