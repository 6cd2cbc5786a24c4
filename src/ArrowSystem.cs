/*
 * Shows a right or left lane arrow for six seconds after Active. While it is shown, Update hides
 * the arrow when the car's CurrentLine leaves no lane in that direction, and Deactive hides both
 * arrows.
 */
using UnityEngine;

public class ArrowSystem : MonoBehaviour
{
    public bool Actived;
    public GameObject ArrowRight;
    public GameObject ArrowLeft;
    private bool _right;
    public void Active(bool right)
    {
        Actived = true;
        _right = right;
        if (right)
        {
            ArrowRight.SetActive(true);
            ArrowLeft.SetActive(false);
        }
        else
        {
            ArrowRight.SetActive(false);
            ArrowLeft.SetActive(true);
        }
        // Each call restarts the 6 seconds; a Deactive left from an earlier call is cancelled.
        CancelInvoke("Deactive");
        // Invoke looks the method up by name, so renaming Deactive breaks the timeout.
        Invoke("Deactive", 6f);
    }

    private void Update()
    {
        if (Actived)
        {
            if (_right)
            {
                // At CurrentLine 3 or more the right arrow is hidden. It reappears if the car
                // moves back while still Actived; the left arrow uses 0 the same way.
                if (CarControler.Instance.MyLineController.CurrentLine < 3)
                {
                    ArrowRight.SetActive(true);
                }
                else
                {
                    ArrowRight.SetActive(false);
                }
            }
            else
            {
                if (CarControler.Instance.MyLineController.CurrentLine > 0)
                {
                    ArrowLeft.SetActive(true);
                }
                else
                {
                    ArrowLeft.SetActive(false);
                }
            }
        }
    }
    public void Deactive()
    {
        if (Actived)
        {
            Actived = false;
            ArrowRight.SetActive(false);
            ArrowLeft.SetActive(false);
        }
    }
}
