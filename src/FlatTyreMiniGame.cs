/*
 * Runs the jack mini-game. Angle changes from a JackTouchPad turn RotatorTransform and set the
 * animator's play speed, and the direction allowed depends on State. SetState picks the animation
 * direction through the "Up" bool. JackUped and JackDowned pass completion back to FlatTire only
 * when they match the current state. Update ties the touch pad's visibility to SwitchOn each frame
 * and drops the global selection if the mini-game is switched off while selected.
 */
using UnityEngine;

public class FlatTyreMiniGame : MonoBehaviour
{
    public enum State
    {
        JackUp,
        JackDown,
        Both,
    }

    public bool SwitchOn;
    public State CurrentState;

    public Animator MyAnimator;
    public Transform MyTransform;

    public JackTouchPad ktc;
    public Transform RotatorTransform;
    private float cathcEuler;

    public GameObject PosBoxObject;
    public GameObject TouchPad;
    public GameObject BaseObject;
    public GameObject MileObject;

    /// <summary>
    /// Has effect only in JackUp, so a completion call in the wrong mode is ignored.
    /// </summary>
    public void JackUped()
    {
        if (CurrentState == State.JackUp)
            FlatTire.Instance.JackUpAndCarUp();
    }

    public void JackDowned()
    {
        if (CurrentState == State.JackDown)
            FlatTire.Instance.CarDowned();
    }

    /// <summary>
    /// Switches the game on in the given mode and brings up its touch pad, base and mile objects,
    /// hiding the position box.
    /// </summary>
    public void Active(State state)
    {
        SwitchOn = true;
        CurrentState = state;
        if (PosBoxObject.activeSelf)
            PosBoxObject.SetActive(false);
        this.TouchPad.SetActive(true);
        BaseObject.SetActive(true);
        MileObject.SetActive(true);
    }

    public void ActivePosBox()
    {
        PosBoxObject.SetActive(true);

        // Update resets the touch pad from SwitchOn every frame, so this hiding only lasts while
        // SwitchOn is false.
        this.TouchPad.SetActive(false);
    }
    private void Start()
    {
        ktc.OnChangeDegree += Ktc_OnChangeDegree;
        ktc.OnStart += Ktc_OnStart;
    }

    private void Ktc_OnStart(float obj)
    {
        Vector3 v = RotatorTransform.localEulerAngles;
        // Lines the handle up with the touch start angle plus 90 degrees.
        v.z = obj + 90;
        RotatorTransform.localEulerAngles = v;
    }

    private void Ktc_OnChangeDegree(float obj, float current)
    {
        if (SwitchOn)
        {
            // A delta of zero means the finger stopped: the animation is paused and the angle
            // remembered.
            if (obj != 0)
            {
                // In JackUp only positive deltas count. A negative delta changes nothing, and the
                // animator keeps its last speed.
                if (obj > 0 && CurrentState == State.JackUp)
                {
                    SetSpeed(.3f);
                    Vector3 c = RotatorTransform.localEulerAngles;
                    c.z += obj;
                    RotatorTransform.localEulerAngles = c;
                }
                if (obj < 0 && CurrentState == State.JackDown)
                {
                    SetSpeed(-.3f);
                    Vector3 c = RotatorTransform.localEulerAngles;
                    c.z += obj;
                    RotatorTransform.localEulerAngles = c;
                }
                // Both accepts either direction: positive plays forward at 0.3, negative plays
                // backward at -0.3.
                if (CurrentState == State.Both)
                {
                    if (obj > 0)
                    {
                        SetSpeed(.3f);
                        Vector3 c = RotatorTransform.localEulerAngles;
                        c.z += obj;
                        RotatorTransform.localEulerAngles = c;
                    }
                    if (obj < 0)
                    {
                        SetSpeed(-.3f);
                        Vector3 c = RotatorTransform.localEulerAngles;
                        c.z += obj;
                        RotatorTransform.localEulerAngles = c;
                    }
                }

            }
            else
            {
                cathcEuler = RotatorTransform.localEulerAngles.z;
                SetSpeed(0);
            }
        }
    }

    public void SetState(State state)
    {
        CurrentState = state;
        // Both leaves the "Up" bool as it was.
        switch (state)
        {
            case State.JackUp:
                MyAnimator.SetBool("Up", true);
                break;
            case State.JackDown:
                MyAnimator.SetBool("Up", false);
                break;
            default:
                break;
        }
    }

    public void SetSpeed(float n)
    {
        MyAnimator.SetFloat("Speed", n);
    }

    private void Update()
    {
        // Runs every frame, so SwitchOn alone decides the touch pad's visibility whatever Active
        // or ActivePosBox did.
        if (SwitchOn)
        {
            this.TouchPad.SetActive(true);
        }
        else
        {
            this.TouchPad.SetActive(false);
            // Releases a selection that points at this mini-game once it is switched off.
            if (FlatTire.Instance.ObjectSelected == this)
            {
                FlatTire.Instance.UnSelect();
            }
        }
    }
}
