// The ramp a JumpRoadArrows and its Baricade belong to.
public class JumpRoad : EnvironmentObject
{
}
