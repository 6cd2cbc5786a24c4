using UnityEngine;

// A short message cloud on the HUD: shown, then hidden after ShowTime seconds.
public class CloudMessage : MonoBehaviour
{
    public float ShowTime = 3f;

    public void Show()
    {
        gameObject.SetActive(true);
        Invoke("Hide", ShowTime);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
