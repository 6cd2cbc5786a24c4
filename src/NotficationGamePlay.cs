/*
 * Shows a message and hides it, going by Time.time, once ShowTime seconds have passed; calling
 * Show again restarts the countdown.
 */
using UnityEngine;
using UnityEngine.UI;

// A short notice over the ride, hidden after ShowTime seconds.
public class NotficationGamePlay : MonoBehaviour
{
    public GameObject MyGameObject;
    public Text MessageText;
    public float ShowTime = 2;
    private float _hideTime;

    public void Show(string message)
    {
        MessageText.text = message;
        MyGameObject.SetActive(true);
        _hideTime = Time.time + ShowTime;
    }

    void Update()
    {
        // Time.time stops while timeScale is 0, so a paused game keeps the notice on screen.
        if (MyGameObject.activeSelf && Time.time >= _hideTime)
            MyGameObject.SetActive(false);
    }
}
