/*
 * Scene singleton that tints the border image and drives the animator's "Show" bool. Both Show
 * overloads set a color first and then raise the bool, and Hide clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BorderColorSystem : MonoBehaviour
{
    public Image BorderImage;
    public Animator MyAnimator;
    private static BorderColorSystem _refrence = null;
    public static BorderColorSystem Instance
    {
        get
        {
            return _refrence;
        }
    }
    void Awake()
    {
        _refrence = this;
    }
    void OnDisable()
    {
        Destroy(this);
    }
    public void Show(Color C)
    {
        BorderImage.color = C;
        MyAnimator.SetBool("Show", true);
    }
    /// <summary>
    /// Maps traffic light states to green, yellow or red; any other state keeps the previous color
    /// but still shows the border.
    /// </summary>
    public void Show(TrafficLightState s)
    {
        switch (s)
        {
            case TrafficLightState.Green:
                BorderImage.color = Color.green;
                break;
            case TrafficLightState.Yellow:
                BorderImage.color = Color.yellow;
                break;
            case TrafficLightState.Red:
                BorderImage.color = Color.red;
                break;
            default:
                break;
        }
        MyAnimator.SetBool("Show", true);
    }
    public void Hide()
    {
        MyAnimator.SetBool("Show", false);
    }
}
