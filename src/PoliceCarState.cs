/// <summary>
/// Two police car states, by name: Detecting and Gereftan.
/// </summary>
public enum PoliceCarState
{
    Detecting,
    Gereftan
}
