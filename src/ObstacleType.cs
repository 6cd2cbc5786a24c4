/// <summary>
/// Lists four obstacle kinds: Cone, Baricade, SpeedBump and EmptyBump.
/// </summary>
public enum ObstacleType
{
    Cone,
    Baricade,
    SpeedBump,
    EmptyBump
}
