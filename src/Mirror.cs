using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The rear-view mirror: one seat a passenger, showing the passenger's head; seats beyond the
// car's available number are locked.
public class Mirror : MonoBehaviour
{
    public GameObject MyGameObject;
    public Image[] Heads;
    public GameObject[] LockedSeats;
    public GameObject ExitingSign;

    // Shown while someone rides, or when showed asks for it.
    public void Referesh(List<Passenger> passengers, int availableNumber, bool showed)
    {
        for (int i = 0; i < Heads.Length; i++)
        {
            bool seated = i < passengers.Count;
            if (seated)
                Heads[i].sprite = passengers[i].HeadSprite;
            Heads[i].gameObject.SetActive(seated);
            LockedSeats[i].SetActive(i >= availableNumber);
        }
        MyGameObject.SetActive(showed || passengers.Count > 0);
    }

    public void PassengerExiting()
    {
        ExitingSign.SetActive(true);
    }

    public void PassengerExited()
    {
        ExitingSign.SetActive(false);
    }
}
