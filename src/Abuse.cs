/// <summary>
/// Kinds of misconduct that CarControler reports through its abuse event.
/// </summary>
public enum Abuse
{
    Overspeed,
    Horn,
    Stop,
    Mooii
}
