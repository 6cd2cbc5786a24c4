using System;
using UnityEngine;

// The jack's crank pad: the pointer's angle around the pad's centre, as seen through the input
// camera (degrees, counter-clockwise positive). OnStart gives the angle at touch down;
// OnChangeDegree gives the turn since the last pointer message and the current angle (0 turn on
// release). Holding it selects it in the mini-game, which keeps the hints away.
public class JackTouchPad : MonoBehaviour
{
    public event Action<float, float> OnChangeDegree;
    public event Action<float> OnStart;

    private bool _touching;
    private float _degree;

    void OnMouseDown()
    {
        _touching = true;
        FlatTire.Instance.Select(gameObject);
        _degree = PointerDegree();
        if (OnStart != null)
            OnStart(_degree);
    }

    void OnMouseDrag()
    {
        if (!_touching)
            return;
        float d = PointerDegree();
        // The shortest way round, so crossing +-180 is not a full turn.
        float change = d - _degree;
        if (change > 180)
            change -= 360;
        if (change < -180)
            change += 360;
        _degree = d;
        if (OnChangeDegree != null)
            OnChangeDegree(change, _degree);
    }

    void OnMouseUp()
    {
        if (!_touching)
            return;
        _touching = false;
        FlatTire.Instance.UnSelect();
        if (OnChangeDegree != null)
            OnChangeDegree(0, _degree);
    }

    // A touch held while the pad is switched off ends there, as a release would.
    void OnDisable()
    {
        if (!_touching)
            return;
        _touching = false;
        FlatTire.Instance.UnSelect();
    }

    private float PointerDegree()
    {
        Camera cam = InputManager.InputCamerasArr[0];
        Vector3 c = cam.WorldToScreenPoint(transform.position);
        Vector3 p = cam.WorldToScreenPoint(Input.mousePosition);
        return (float)(Math.Atan2(p.y - c.y, p.x - c.x) * 180.0 / Math.PI);
    }
}
