/*
 * Turns one finger's horizontal drag on a TouchPad into a single left or right swipe event. Began
 * records the touch id and start point. Moved and Ended compare the same touch against the start
 * point, and once the horizontal distance exceeds the width of the RectTransform divided by
 * MinimumPixel, OnSwipe fires and further movement of that touch is ignored.
 */
using UnityEngine;

public class SwipeSystem: MonoBehaviour
{
    /// <summary>
    /// Used as a divisor of the panel width, not as a pixel count: for example, width 1080 and
    /// MinimumPixel 5 give a 216-pixel threshold.
    /// </summary>
    public int MinimumPixel;
    [HideInInspector]
    public int TouchNumber = 0;
    [HideInInspector]
    public Vector3 CurrentPos;
    [HideInInspector]
    public Vector3 LastPos;
    public delegate void SwipeDelegate(SwipeX s);
    public event SwipeDelegate OnSwipe;
    private TouchPad _myTouchPad;
    private RectTransform _rectTransfrom;
    /// <summary>
    /// True from Began until a swipe fires, limiting each touch to at most one swipe.
    /// </summary>
    private bool _touching = false;
    void Start ()
    {
        _rectTransfrom = GetComponent<RectTransform>();
        _myTouchPad = GetComponent<TouchPad>();
        _myTouchPad.OnTouch += _myTouchPad_OnTouch;
    }

    private void _myTouchPad_OnTouch(int id, Vector3 pos, TouchPhase phase)
    {
        Debug.LogWarning(_rectTransfrom.rect.width / MinimumPixel + ":"+ _rectTransfrom.rect.width);
        switch (phase)
        {
            case TouchPhase.Began:
                TouchNumber = id;
                // LastPos is never updated on Moved, so distance is measured from where the touch
                // began, not from the previous frame.
                LastPos = pos;
                _touching = true;
                break;
            case TouchPhase.Moved:
            case TouchPhase.Ended:

                // Events from other touch ids, or from a touch that has already swiped, are
                // ignored.
                if (TouchNumber == id && _touching)
                {
                    CurrentPos = pos;
                    if (Mathf.Abs(pos.x - LastPos.x) > _rectTransfrom.rect.width / MinimumPixel)
                    {
                        // A positive x change is a right swipe: starting at x 100 and moving to
                        // 350 with a 216 threshold gives +250, which raises Right.
                        if (pos.x - LastPos.x > 0)
                        {
                            _touching = false;

                            if (OnSwipe!=null)
                            {
                                OnSwipe(SwipeX.Right);
                            }
                        }
                        else
                        {
                            _touching = false;
                            if (OnSwipe != null)
                            {
                                OnSwipe(SwipeX.Left);
                            }
                        }
                    }

                }
                else
                {
                    return;
                }
                break;
        }
    }
}
