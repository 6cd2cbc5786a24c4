/*
 * Lets the player drag the new tyre on a fixed x plane, following a single pointer index, and only
 * while FlatTire has nothing else selected. When its screen position comes within three times
 * FlatTire.MinStampDistance of the hub, it snaps to the hub, lets go of the pointer and calls
 * FlatTire.NewTireOnLent. After that it ignores presses.
 */
using UnityEngine;

// The new tyre: dragged along a fixed x plane like the flat one; near the wheel hub (MyLent) it
// snaps on and the mini-game goes on to the nuts.
public class NewTire : MonoBehaviour
{
    public UiObject Ui;
    public Transform MyTransform;
    public float Xpos;
    /// <summary>
    /// A value of -1 means no pointer holds the tyre, and hold or release events from any other
    /// index are ignored.
    /// </summary>
    private int _index = -1;
    private bool _onLent;

    void Start()
    {
        Ui.OnTouchOrMouseDownEvent += Ui_OnTouchOrMouseDownEvent;
        Ui.OnTouchingOrHoldEvent += Ui_OnTouchingOrHoldEvent;
        Ui.OnDetouchOrMouseUpEvent += Ui_OnQuit;
        Ui.OnCancelEvent += Ui_OnQuit;
    }

    private void Ui_OnTouchOrMouseDownEvent(Vector3 pos, int index)
    {
        // A press does nothing once the tyre is on the hub, or while FlatTire already has an
        // object selected.
        if (_onLent || FlatTire.Instance.Selected)
            return;
        _index = index;
        FlatTire.Instance.Select(gameObject);
    }

    private void Ui_OnTouchingOrHoldEvent(Vector3 pos, int index)
    {
        if (_index != index)
            return;
        Vector3 p = MyTransform.position;
        // Only y and z follow the pointer, so the tyre stays in the x plane at Xpos.
        p.x = Xpos;
        p.y = pos.y;
        p.z = pos.z;
        MyTransform.position = p;
        Transform lent = FlatTire.Instance.MyLent;
        if (Vector2.Distance(FlatTire.Instance.WorldToScree3(lent), FlatTire.Instance.WorldToScree3(MyTransform)) < FlatTire.Instance.MinStampDistance * 3)
        {
            _onLent = true;
            MyTransform.position = lent.position;
            // Releasing here clears _index, so later hold events from this pointer no longer move
            // the tyre.
            Ui_OnQuit(pos, index);
            FlatTire.Instance.NewTireOnLent();
        }
    }

    private void Ui_OnQuit(Vector3 pos, int index)
    {
        if (_index != index)
            return;
        _index = -1;
        FlatTire.Instance.UnSelect();
    }
}
