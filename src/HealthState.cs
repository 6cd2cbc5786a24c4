/// <summary>
/// Three levels of health: Normal (the default), HalfRuined and Ruined.
/// </summary>
public enum HealthState
{
    Normal,
    HalfRuined,
    Ruined
}
