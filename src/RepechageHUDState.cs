/// <summary>
/// Two repechage HUD states, by name: Hide and Show.
/// </summary>
public enum RepechageHUDState
{
    Hide,
    Show
}
