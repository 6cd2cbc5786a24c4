/*
 * Makes a draggable flat-tire object that can only be picked up after it has been dropped. While
 * it is held it follows the pointer in y and z at a fixed x. Once it comes close enough on screen
 * to the flat-tyre slot, it reports to FlatTire and locks itself as InBox. After release it falls
 * under a growing per-frame step until it rests at y 0.15. Each frame its height near the ground
 * also sets the y scale of ZirPanchar. Touch ownership lives in _index, and
 * FlatTire.Instance.Select/UnSelect stop other pieces from being grabbed at the same time.
 */
using UnityEngine;

public class FlatTireObejct : MonoBehaviour
{
    public enum State
    {
        OnLent,
        OnHold,
        Droped,
        InBox
    }

    public State CurrentState;
    public Transform MyTransform;
    public float Xpos;
    public GameObject MyGameObejct;
    public Transform ZirPanchar;
    public float ZeroValue;
    public float MaxValue;
    public UiObject Ui;
    /// <summary>
    /// Written into ZirPanchar's y scale by CheckSize. Update overwrites it while the object is
    /// between y 0.15 and 0.25.
    /// </summary>
    [Range(0f, 1f)]
    public float Value;
    /// <summary>
    /// Fall step per frame while Droped. It grows by 0.0025 each frame and is reset to 0 whenever
    /// the object is held.
    /// </summary>
    private float gravity;
    private int _index = -1;

    private void OnValidate()
    {
        CheckSize();
    }

    private void Start()
    {
        Ui.OnTouchOrMouseDownEvent += Ui_OnTouchOrMouseDownEvent;
        Ui.OnTouchingOrHoldEvent += Ui_OnTouchingOrHoldEvent;
        Ui.OnDetouchOrMouseUpEvent += Ui_OnDetouchOrMouseUpEvent;
        Ui.OnCancelEvent += Ui_OnCancelEvent;
    }

    private void Ui_OnTouchOrMouseDownEvent(Vector3 pos, int index)
    {
        // Only a dropped tire can be grabbed. In any other state the touch is refused, and _index
        // is cleared so that hold and release events are ignored.
        if (CurrentState == State.Droped)
            _index = index;
        else
        {
            _index = -1;
            return;
        }

        if (FlatTire.Instance.Selected)
            return;
        FlatTire.Instance.Select(MyGameObejct);
    }

    private void Ui_OnTouchingOrHoldEvent(Vector3 pos, int index)
    {
        if (_index != index)
            return;
        CurrentState = State.OnHold;

        // X stays pinned to Xpos so the drag moves only in the y/z plane.
        Vector3 p = MyTransform.position;
        p.x = Xpos;
        p.y = pos.y;
        p.z = pos.z;
        MyTransform.position = p;
        gravity = 0;
        // The snap radius is three times the shared MinStampDistance, measured in screen space
        // through WorldToScree3.
        if (Vector2.Distance(FlatTire.Instance.WorldToScree3(FlatTire.Instance.FlatTyrePos), FlatTire.Instance.WorldToScree3(MyTransform)) < FlatTire.Instance.MinStampDistance * 3)
        {
            FlatTire.Instance.FlatTyreInPos();
            // The state is set to InBox before _quitTouch runs, so _quitTouch's OnHold-to-Droped
            // change is skipped and the tire stays placed.
            CurrentState = State.InBox;
            _quitTouch(pos, index);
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
        // Clearing _index means later hold events with the same pointer index no longer move the
        // object.
        _index = -1;
        FlatTire.Instance.UnSelect();

        if (CurrentState == State.OnHold)
        {
            CurrentState = State.Droped;
        }
    }

    public void CheckSize()
    {
        Vector3 p = ZirPanchar.localScale;
        p.y = Value;
        ZirPanchar.localScale = p;
    }
    private void Update()
    {
        // Any positive z rotation is cancelled back to zero each frame, keeping the tire upright.
        if (MyTransform.eulerAngles.z > 0.01f)
        {
            Vector3 p = MyTransform.eulerAngles;
            p.z -= MyTransform.eulerAngles.z;
            MyTransform.eulerAngles = p;
        }
        if (MyTransform.position.y <= .25f)
        {
            if (MyTransform.position.y >= .15f)
            {
                // Maps heights 0.15 to 0.25 onto 0 to 0.8. For example, y = 0.2 gives (0.2 - 0.15)
                // * 8 = 0.4.
                Value = (MyTransform.position.y - .15f) * 8;
                CheckSize();
            }
            else
            {
                CheckSize();
            }
        }
        else
        {
            CheckSize();
        }

        if (CurrentState == State.Droped)
        {
            // Each frame the tire moves down by the current gravity, so it speeds up: 0, then
            // 0.0025, then 0.005, and so on.
            if (MyTransform.position.y >= .16f)
            {
                Vector3 position = MyTransform.position;
                position.y -= gravity;
                gravity += .0025f;
                MyTransform.position = position;
            }
            else
            {
                // Below 0.16 the tire snaps to exactly 0.15, which is the lowest height used by
                // the scale mapping above.
                Vector3 position = MyTransform.position;
                position.y = .15f;
                MyTransform.position = position;
            }
        }
    }
}
