/// <summary>
/// Swipe direction on x: Right (the default 0) or Left.
/// </summary>
public enum SwipeX
{
    Right,
    Left
}
