/*
 * Debug-build keyboard tester for AudioManager. Q, W, E and R queue MyPart entries 0 to 3, and T
 * plays entry 4 at once after clearing the queue, so MyPart needs at least five entries. The
 * static using lets AudioPart be named without its outer class.
 */
using UnityEngine;
using RTLService;
using static AudioManager;

public class audioTest : MonoBehaviour
{
    public AudioPart[] MyPart;

    private void Update()
    {
        if (Debug.isDebugBuild)
        {
            if (Input.GetKeyDown(KeyCode.Q))
            {
                AudioManager.Instance.Play(MyPart[0]);
            }
            if (Input.GetKeyDown(KeyCode.W))
            {
                AudioManager.Instance.Play(MyPart[1]);
            }
            if (Input.GetKeyDown(KeyCode.E))
            {
                AudioManager.Instance.Play(MyPart[2]);
            }
            if (Input.GetKeyDown(KeyCode.R))
            {
                AudioManager.Instance.Play(MyPart[3]);
            }
            if (Input.GetKeyDown(KeyCode.T))
            {
                AudioManager.Instance.Play(MyPart[4], true);
            }
        }
    }
}
