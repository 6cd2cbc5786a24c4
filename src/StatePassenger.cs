/// <summary>
/// A passenger's state: Normal, InTaxi or ReadyForEntering; Normal is the default 0.
/// </summary>
public enum StatePassenger
{
    Normal,
    InTaxi,
    ReadyForEntering
}
