/*
 * Scares its Passer when the Player-tagged car enters faster than speed 1, then disables the
 * collider until something re-enables it.
 */
using UnityEngine;

public class PasserTriggerManage : MonoBehaviour
{
    public Passer MyPasser;
    public Collider MyCollier;
    private void OnTriggerEnter(Collider c)
    {
        if (c.tag == "Player")
        {
            if (CarControler.Instance.Speed > 1f)
            {
                MyPasser.Danger();

                MyCollier.enabled = false;
            }
        }
    }
}
