public enum ObstacleType
{
    Cone
}
