/*
 * An environment object with an animator and an ObstacleType, both set in the inspector.
 */
using UnityEngine;

public class Obstacle : EnvironmentObject
{
    public Animator MyAnimator;
    public ObstacleType Type;
}
