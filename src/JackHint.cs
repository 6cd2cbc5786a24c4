using UnityEngine;

// The crank hint of the jack step: the arrow for the way to turn.
public class JackHint : MonoBehaviour
{
    public GameObject MyGameObject;
    public GameObject UpArrow;
    public GameObject DownArrow;

    // b: the hint for raising the jack (true) or lowering it (false).
    public void Active(bool b)
    {
        MyGameObject.SetActive(true);
        UpArrow.SetActive(b);
        DownArrow.SetActive(!b);
    }

    public void Deactive()
    {
        MyGameObject.SetActive(false);
    }
}
