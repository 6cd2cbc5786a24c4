using UnityEngine;
using UnityEngine.UI;

// Tells the player which side the passenger wants to get out: the right or the left sign, with
// the passenger's head.
public class PassengerExitPlan : MonoBehaviour
{
    public GameObject MyGameObject;
    public GameObject RightSign;
    public GameObject LeftSign;
    public Image Head;
    public Passenger CurrentPassenger;

    public void Active(bool right, Passenger p)
    {
        CurrentPassenger = p;
        Head.sprite = p.HeadSprite;
        RightSign.SetActive(right);
        LeftSign.SetActive(!right);
        MyGameObject.SetActive(true);
    }

    public void Hide()
    {
        CurrentPassenger = null;
        MyGameObject.SetActive(false);
    }
}
