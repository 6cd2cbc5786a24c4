/*
 * Plays one of two shake animations, picking trigger "1" or "2" with equal odds on each Shake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public Animator MyAnimator;
    public void Shake()
    {
        if (Random.value > 0.5f)
        {
            MyAnimator.SetTrigger("1");
        }
        else
        {
            MyAnimator.SetTrigger("2");
        }
    }
}
