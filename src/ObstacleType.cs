public enum ObstacleType
{
    Cone,
    Baricade
}
