// Resume: playing, with the pause button shown; Pause: the pause page; Hide: neither.
public enum PauseHUDState
{
    Resume,
    Pause,
    Hide
}
