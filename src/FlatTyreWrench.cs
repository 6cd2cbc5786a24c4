/*
 * Works the lug wrench in two modes. In ChangePos it is dragged in y/z until it comes within
 * WrenchMinStampDistance on screen of a fastened nut, then it snaps onto that nut and switches to
 * Rotate. In Rotate, dragging the pointer around PivotTransform turns AcharTransform, and each
 * step moves the nut's HardnessValue down to open or up to close. Step size is scaled by Range,
 * which is re-read from FlatTire's HardnessRotateCurve after every step. On release, a nut below
 * 0.1 is taken off its screw and sent to the Ghoti. Closing beyond 0.9 counts the tightened nuts,
 * and once four are tight FlatTire is told closing is done.
 */
using UnityEngine;

public class FlatTyreWrench : MonoBehaviour
{
    public enum State
    {
        ChangePos,
        Rotate
    }

    public bool Switch;
    public State CurrentState;
    public Transform MyTransform;
    public Transform AcharTransform;
    public Transform PivotTransform;
    public Transform RotatorTransform;
    public GameObject MyGameObject;
    public UiObject Ui;
    public FlatTureNut MyNut;
    public float XPos;
    private float _lastDegree;
    private float _currentDegree;
    private int _index = -1;
    /// <summary>
    /// Scales both turn angle and hardness change. It starts at 1 and then follows
    /// HardnessRotateCurve at the nut's current hardness.
    /// </summary>
    public float Range = 1;

    private void Start()
    {
        Ui.OnTouchOrMouseDownEvent += Ui_OnTouchOrMouseDownEvent;
        Ui.OnTouchingOrHoldEvent += Ui_OnTouchingOrHoldEvent;
        Ui.OnDetouchOrMouseUpEvent += Ui_OnDetouchOrMouseUpEvent;
        Ui.OnCancelEvent += Ui_OnCancelEvent;
    }

    private void Ui_OnTouchOrMouseDownEvent(Vector3 pos, int index)
    {
        if (FlatTire.Instance.Selected)
            return;
        FlatTire.Instance.Select(gameObject);
        _index = index;

        // The drag only starts while Switch is on; otherwise the wrench is selected but does not
        // move until it is released.
        if (Switch)
        {
            RotatorTransform.position = pos;
            // Both angles start at the touch point so the first hold step is measured from there,
            // not from an old angle.
            _lastDegree = _currentDegree = MathHelper.GetDegrees(RotatorTransform.localPosition, PivotTransform.localPosition);
        }
    }

    private void Ui_OnTouchingOrHoldEvent(Vector3 pos, int index)
    {
        // Hold events from another pointer, or while Switch is off, are ignored.
        if (_index != index || !Switch)
            return;
        switch (CurrentState)
        {
            case State.ChangePos:
                Vector3 p = MyTransform.position;
                p.x = XPos;
                p.y = pos.y;
                p.z = pos.z;
                MyTransform.position = p;
                // Only nuts already on a screw can be gripped.
                for (int i = 0; i < FlatTire.Instance.MyNuts.Length; i++)
                {
                    if (FlatTire.Instance.MyNuts[i].CurrentState == FlatTureNut.State.OnScrew)
                    {
                        if (Vector2.Distance(FlatTire.Instance.WorldToScree(FlatTire.Instance.MyNuts[i].MyTransfrom), FlatTire.Instance.WorldToScree(MyTransform)) < FlatTire.Instance.WrenchMinStampDistance)
                        {
                            Debug.Log("NUT");
                            SetNut(FlatTire.Instance.MyNuts[i]);
                            _quitTouch(pos, _index);
                        }
                    }
                }
                break;
            case State.Rotate:
                if (MyNut.CurrentType == FlatTureNut.OpenClose.Opening)
                {
                    RotatorTransform.position = pos;
                    _lastDegree = _currentDegree;
                    _currentDegree = MathHelper.GetDegrees(RotatorTransform.localPosition, PivotTransform.localPosition);
                    // Steps of 180 degrees or more are dropped as angle wrap jumps. Opening
                    // accepts only decreasing angles.
                    if (Mathf.Abs(_currentDegree - _lastDegree) < 180 && _currentDegree < _lastDegree)
                    {
                        if (MyNut.HardnessValue >= 0)
                        {
                            AcharTransform.Rotate(AcharTransform.right * (_currentDegree - _lastDegree) * Range);
                            // With Range 1 and MaxFullRotate 360, a 10-degree step lowers hardness
                            // by 10/360, about 0.028.
                            MyNut.HardnessValue -= Mathf.Abs(_currentDegree - _lastDegree) * Range / FlatTire.Instance.MaxFullRotate;
                            Range = FlatTire.Instance.HardnessRotateCurve.Evaluate(MyNut.HardnessValue);
                            Debug.Log(MyNut.HardnessValue);
                        }
                        else
                        {
                            // After hardness goes below 0, the next valid step ends the touch.
                            // Since hardness is then under 0.1, _quitTouch frees the nut.
                            _quitTouch(pos, _index);
                        }
                    }
                }
                else
                {
                    RotatorTransform.position = pos;
                    _lastDegree = _currentDegree;
                    _currentDegree = MathHelper.GetDegrees(RotatorTransform.localPosition, PivotTransform.localPosition);
                    // Closing accepts only increasing angles and stops turning once hardness is
                    // past 1.
                    if (Mathf.Abs(_currentDegree - _lastDegree) < 180 && _currentDegree > _lastDegree && MyNut.HardnessValue <= 1)
                    {
                        AcharTransform.Rotate(AcharTransform.right * (_currentDegree - _lastDegree) * Range);
                        MyNut.HardnessValue += Mathf.Abs(_currentDegree - _lastDegree) * Range / FlatTire.Instance.MaxFullRotate;
                        Range = FlatTire.Instance.HardnessRotateCurve.Evaluate(MyNut.HardnessValue);
                    }
                }
                break;
            default:
                break;
        }
    }

    private void Ui_OnDetouchOrMouseUpEvent(Vector3 pos, int index)
    {
        _quitTouch(pos, index);
    }
    private void Ui_OnCancelEvent(Vector3 pos, int index)
    {
        _quitTouch(pos, index);
    }

    private void _quitTouch(Vector3 pos, int index)
    {
        if (_index != index)
            return;
        FlatTire.Instance.UnSelect();
        _index = -1;

        if (MyNut != null)
        {
            // The release thresholds are 0.1 for opening and 0.9 for closing, so a partial turn
            // leaves the wrench on the nut in Rotate.
            if (MyNut.CurrentType == FlatTureNut.OpenClose.Opening)
            {
                if (MyNut.HardnessValue < .1f)
                {
                    OpenedNut(MyNut);
                }
            }
            else
            {
                if (MyNut.HardnessValue > .9f)
                {
                    ClosedNut(MyNut);
                }
            }
        }

    }

    public void OpenedNut(FlatTureNut nut)
    {
        CurrentState = State.ChangePos;
        MyNut = null;
        nut.MyScrew.MyNut = null;
        // Breaks the link on both sides so the screw can take a nut again. The state is set to
        // InBox before GotoBox, which refuses nuts still OnScrew.
        nut.MyScrew.CurrentState = FlatTyreScrew.State.HavntNut;
        nut.MyScrew = null;
        nut.CurrentState = FlatTureNut.State.InBox;
        // GotoBox starts the flight to the Ghoti.
        nut.GotoBox();
        Vector3 p = MyTransform.position;
        p.x = XPos;
        MyTransform.position = p;
    }
    public void ClosedNut(FlatTureNut nut)
    {
        CurrentState = State.ChangePos;
        MyNut = nut;
        Vector3 p = MyTransform.position;
        p.x = XPos;
        MyTransform.position = p;
        // Counts nuts across all of FlatTire.MyNuts at 0.9 or above. The finish call fires only
        // when exactly four qualify.
        int n = 0;
        for (int i = 0; i < FlatTire.Instance.MyNuts.Length; i++)
        {
            if (FlatTire.Instance.MyNuts[i].HardnessValue >= .9f)
                n++;
        }
        if (n == 4)
        {
            FlatTire.Instance.EndNutsClosing();
        }
    }

    public void SetNut(FlatTureNut nut)
    {
        // Snaps the wrench onto the nut and starts rotation mode.
        MyNut = nut;
        MyTransform.position = MyNut.MyTransfrom.position;
        CurrentState = State.Rotate;
    }

    public void Active()
    {
        MyGameObject.SetActive(true);
    }

    public void Dective()
    {
        MyGameObject.SetActive(false);
    }
}
