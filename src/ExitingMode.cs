/// <summary>
/// Ways of exiting, Green through Red, plus OutOfLentgh.
/// </summary>
public enum ExitingMode
{
    Green,
    Yellow,
    Red,
    OutOfLentgh
}
