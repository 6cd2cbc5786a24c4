using UnityEngine;

// The near-miss popup on the side the other car passed.
public class Mooii : MonoBehaviour
{
    public GameObject RightObject;
    public GameObject LeftObject;
    public float ShowTime = 1f;

    public void Show(bool right)
    {
        RightObject.SetActive(right);
        LeftObject.SetActive(!right);
        Invoke("Hide", ShowTime);
    }

    void Hide()
    {
        RightObject.SetActive(false);
        LeftObject.SetActive(false);
    }
}
