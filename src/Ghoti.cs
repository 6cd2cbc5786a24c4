/*
 * Handles a tappable object that holds up to four FlatTureNut pieces and slides between two anchor
 * transforms. Pointer events from a UiObject time how long a touch is held, and a short tap
 * triggers a shake animation. AddNut stores each nut hidden, and GetNut hands out the first hidden
 * one. Every frame, Update tells FlatTire once that the nuts are done when four have been added,
 * and moves the object toward the anchor chosen by ChangeLoc.
 */
using UnityEngine;

public class Ghoti : MonoBehaviour
{
    public Transform MyTransform;
    public Transform Position;
    public Transform OutPosition;

    public enum LocState
    {
        Inpos,
        Out
    }

    public LocState CurrentState = LocState.Out;

    public System.Collections.Generic.List<FlatTureNut> MyNuts;

    public Transform HeadTransform;

    public UiObject ui;

    public Animator MyAnimator;

    private float timeTouching;

    void Start()
    {
        ui.OnTouchOrMouseDownEvent += new UiObject.onTouchOrMouseDown(ui_OnTouchOrMouseDownEvent);
        ui.OnTouchingOrHoldEvent += new UiObject.onTouchingOrHold(ui_OnTouchingOrHoldEvent);
        ui.OnDetouchOrMouseUpEvent += new UiObject.onDetouchOrMouseUp(ui_OnDetouchOrMouseUpEvent);
        ui.OnCancelEvent += new UiObject.onCancel(ui_OnCancelEvent);
    }

    /// <summary>
    /// Holds the touch index of the press in progress, so hold and release events from other
    /// touches are ignored.
    /// </summary>
    private int _index = -1;

    void ui_OnTouchOrMouseDownEvent(Vector3 pos, int index)
    {
        _index = index;
        timeTouching = 0;
    }

    void ui_OnTouchingOrHoldEvent(Vector3 pos, int index)
    {
        if (_index != index)
            return;

        timeTouching += Time.deltaTime;
    }

    void ui_OnDetouchOrMouseUpEvent(Vector3 pos, int index)
    {
        // Release goes through the same check as OnCancel, while the separate cancel event does
        // nothing.
        OnCancel(pos, index);
    }

    void ui_OnCancelEvent(Vector3 pos, int index)
    {
    }

    void OnCancel(Vector3 pos, int index)
    {
        if (_index != index)
            return;

        // A press released in under half a second counts as a tap and fires the Shake trigger.
        // Longer holds do nothing.
        if (timeTouching < 0.5f)
        {
            MyAnimator.SetTrigger("Shake");
        }
    }

    public void AddNut(FlatTureNut nut)
    {
        MyNuts.Add(nut);

        // The new nut is stored inactive, which makes it the kind of nut GetNut looks for.
        MyNuts[MyNuts.Count - 1].MyGameObject.SetActive(false);
    }

    /// <summary>
    /// Returns the first inactive nut in list order, or null when every stored nut is active or the
    /// list is empty.
    /// </summary>
    public FlatTureNut GetNut()
    {
        for (int i = 0; i < MyNuts.Count; i++)
        {
            if (MyNuts[i].MyGameObject.activeSelf == false)
            {
                return MyNuts[i];
            }
        }

        return null;
    }

    private bool _lerping = false;
    private float _t = 0;

    /// <summary>
    /// Both branches only record the target state. Resetting _t restarts the slide from the
    /// opposite anchor rather than from the current position.
    /// </summary>
    public void ChangeLoc(LocState s)
    {
        switch (s)
        {
            case LocState.Inpos:
                CurrentState = s;
                break;
            case LocState.Out:
                CurrentState = s;
                break;
            default:
                break;
        }

        _t = 0;
        _lerping = true;

    }

    private bool _nutsOpened = false;

    void Update()
    {
        // _nutsOpened makes EndOpeningNuts fire once, on the first frame the list holds exactly
        // four nuts.
        if (MyNuts.Count == 4 && !_nutsOpened)
        {
            _nutsOpened = true;
            FlatTire.Instance.EndOpeningNuts();
        }

        if (_lerping)
        {
            // Vector3.Lerp clamps t to 1, so after about one second of frames the position equals
            // the target. The equality check then passes and the slide stops.
            _t += Time.deltaTime;

            if (CurrentState == LocState.Out)
            {
                MyTransform.position = Vector3.Lerp(Position.position, OutPosition.position, _t);

                if (MyTransform.position == OutPosition.position)
                {
                    _lerping = false;
                    _t = 0;
                }
            }
            else
            {
                MyTransform.position = Vector3.Lerp(OutPosition.position, Position.position, _t);

                if (MyTransform.position == Position.position)
                {
                    _lerping = false;
                    _t = 0;
                }
            }
        }
    }
}
