/*
 * Launches the player's car once per enable: the first Player-tagged collider to enter the trigger
 * gets the jump speed, the start z and the z distance to the end point. CanJump then blocks
 * repeats until OnEnable resets it.
 */
using UnityEngine;

public class JumpRoadArrows : EnvironmentObject {
    public JumpRoad MyRoad;
    public Transform EndPosition2;
    public Transform StartPositon2;
    public float Distance;
    private bool CanJump = true;
    public float JumpSpeed = 20f;
    private bool jumped = false;

    void OnEnable()
    {
        CanJump = true;
        jumped = false;
    }

    // Use this for initialization
    public void Start() {
        // Only z counts, so a start at z 10 and an end at z 40 give 30.
        Distance = EndPosition2.position.z - StartPositon2.position.z;
    }
    public override void Interact() {
    }

    void OnTriggerEnter(Collider c)
    {
        if (CanJump)
        {
            if(c.tag == "Player")
            {
                c.GetComponent<CarControler>().EnterToJumpPos(JumpSpeed,StartPositon2.position.z,Distance);
                CanJump = false;
            }
        }
    }

}
