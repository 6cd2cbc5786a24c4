/*
 * Drives one wheel nut through its life. It can be dragged onto a free screw, it can be sent
 * flying into the Ghoti's head, and from there it is stored back with the Ghoti. A nut on a screw
 * can only be freed by FlatTyreWrench. The wrench moves HardnessValue and calls GotoBox when a nut
 * is opened. The link between nut and screw is stored on both sides, in MyScrew and MyNut, and is
 * set by SetScrew. GotoBox starts a lerp that Update advances each frame and that finishes in
 * Deactive.
 */
using UnityEngine;

public class FlatTureNut : MonoBehaviour
{
    public enum State
    {
        OnScrew,
        OnHold,
        InBox
    }

    public enum OpenClose
    {
        Opening,
        Closing,
    }

    public State CurrentState;
    public OpenClose CurrentType;
    public Transform MyTransfrom;
    public GameObject MyGameObject;
    public FlatTyreScrew MyScrew;
    public UiObject Ui;
    public Transform UiObjectGameObejct;
    public float Xpos;
    public float HardnessValue;
    public Vector3 PosColiderInGhoti;
    public Vector3 PosColiderOutGhoti;
    public Vector3 ScaleInGhoti;
    public Vector3 ScaleOutGhoti;


    /// <summary>
    /// True while Update is moving the nut from pose toward the Ghoti head.
    /// </summary>
    private bool _lrping;
    private float _t;
    private Vector3 pose;

    /// <summary>
    /// Editor helper that stores the current local position and scale of UiObjectGameObejct as the
    /// in-Ghoti values. Set2 stores the out-of-Ghoti values the same way.
    /// </summary>
    [ContextMenu("Set1")]
    public void Set1()
    {
        PosColiderInGhoti = UiObjectGameObejct.localPosition;
        ScaleInGhoti = UiObjectGameObejct.localScale;
    }

    [ContextMenu("Set2")]
    public void Set2()
    {
        PosColiderOutGhoti = UiObjectGameObejct.localPosition;
        ScaleOutGhoti = UiObjectGameObejct.localScale;
    }

    private int _index = -1;

    private void Start()
    {
        Ui.OnTouchOrMouseDownEvent += Ui_OnTouchOrMouseDownEvent;
        Ui.OnTouchingOrHoldEvent += Ui_OnTouchingOrHoldEvent;
        Ui.OnDetouchOrMouseUpEvent += Ui_OnDetouchOrMouseUpEvent;
        Ui.OnCancelEvent += Ui_OnCancelEvent;
    }

    private void Ui_OnTouchOrMouseDownEvent(Vector3 pos, int index)
    {
        // A piece is only selected when nothing else is. Dragging is allowed only for a nut that
        // is not on a screw.
        if (FlatTire.Instance.Selected)
            return;
        FlatTire.Instance.Select(gameObject);
        if (CurrentState != State.OnScrew)
            _index = index;
        else
            return;
    }

    private void Ui_OnTouchingOrHoldEvent(Vector3 pos, int index)
    {
        if (_index != index)
            return;
        CurrentState = State.OnHold;

        Vector3 p = MyTransfrom.position;
        p.x = Xpos;
        p.y = pos.y;
        p.z = pos.z;
        MyTransfrom.position = p;
        // Makes the nut visible again, since Deactive hides it while it is stored.
        MyGameObject.SetActive(true);
        // Looks for a free screw within MinStampDistance on screen. After the first match,
        // SetScrew has moved the nut to OnScrew, so SetScrew calls for any later matches do
        // nothing.
        for (int i = 0; i < FlatTire.Instance.MyScrews.Length; i++)
        {
            if (FlatTire.Instance.MyScrews[i].CurrentState == FlatTyreScrew.State.HavntNut)
                if (Vector2.Distance(FlatTire.Instance.WorldToScree(FlatTire.Instance.MyScrews[i].MyTransform), FlatTire.Instance.WorldToScree(MyTransfrom)) < FlatTire.Instance.MinStampDistance)
                {
                    SetScrew(FlatTire.Instance.MyScrews[i]);
                    _quitTouch(pos, index);
                }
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
        Debug.Log("Quit");
        // Deselects before checking the index, so any release on this object clears the global
        // selection.
        FlatTire.Instance.UnSelect();

        if (_index != index)
            return;

        // A nut dropped anywhere other than a screw flies back to the Ghoti.
        if (CurrentState == State.OnHold)
        {
            GotoBox();
        }

        _index = -1;
    }

    public void GotoBox()
    {
        // Nuts fastened to a screw are never sent away. OpenedNut sets the state to InBox before
        // calling this, so it gets through.
        if (CurrentState != State.OnScrew)
        {
            CurrentState = State.InBox;
            _lrping = true;
            _t = 0;
            pose = MyTransfrom.position;
        }
    }
    private void Update()
    {
        if (_lrping)
        {
            _t += Time.deltaTime;
            // Lerp clamps _t * 2 at 1, so the nut reaches the head after 0.5 s and then sits
            // exactly on the target, which lets the equality check below end the motion.
            MyTransfrom.position = Vector3.Lerp(pose, FlatTire.Instance.MyGhoti.HeadTransform.position, _t * 2);
            // Compares against the head's current position, so a head that moves during the flight
            // is still reached once the fraction is clamped.
            if (MyTransfrom.position == FlatTire.Instance.MyGhoti.HeadTransform.position)
            {
                _t = 0;
                _lrping = false;
                Deactive();
            }
        }
    }

    /// <summary>
    /// Only a nut being held can be fastened. HardnessValue starts at 0 so the wrench has to
    /// tighten it up past 0.9.
    /// </summary>
    internal void SetScrew(FlatTyreScrew flatTyreScrew)
    {
        if (CurrentState == State.OnHold)
        {
            MyTransfrom.position = flatTyreScrew.MyTransform.position;
            CurrentState = State.OnScrew;
            MyScrew = flatTyreScrew;
            MyScrew.CurrentState = FlatTyreScrew.State.HaveNut;
            MyScrew.MyNut = this;
            HardnessValue = 0;
            _index = -1;
        }
    }

    public void Deactive()
    {

        // Parks the hidden nut at the Ghoti, hands it to AddNut and restores the out-of-Ghoti
        // collider scale.
        MyTransfrom.position = FlatTire.Instance.MyGhoti.transform.position;
        FlatTire.Instance.MyGhoti.AddNut(this);
        MyGameObject.SetActive(false);
        UiObjectGameObejct.localScale = ScaleOutGhoti;
    }
}
