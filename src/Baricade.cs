/*
 * An environment object whose Interact does nothing; it only keeps a reference to its JumpRoad.
 */
using UnityEngine;

public class Baricade : EnvironmentObject
{
    public JumpRoad MyJumpRoad;
    public override void Interact()
    {
        
    }
    
}
