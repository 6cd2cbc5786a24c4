/// <summary>
/// Easing modes for MathHelper.GetEaseFlow; only CubicInOut has its own curve there, and any other
/// value returns t unchanged.
/// </summary>
public enum NemoEaseMode
{
    CubicInOut
}
