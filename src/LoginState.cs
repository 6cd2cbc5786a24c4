/// <summary>
/// Lists two login states by name, Offline and Online.
/// </summary>
public enum LoginState
{
    Offline,
    Online
}
