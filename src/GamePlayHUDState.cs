// Order matters: GamePlayHUD.StatePanels is indexed by it.
public enum GamePlayHUDState
{
    Start,
    Normal,
    DriverOut,
    WaitForGetOutOrGo,
    ShowedDontTouchable,
    Hide
}
