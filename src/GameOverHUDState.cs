/// <summary>
/// Whether the game over HUD is hidden or shown; Hide is the default.
/// </summary>
public enum GameOverHUDState
{
    Hide,
    Show
}
