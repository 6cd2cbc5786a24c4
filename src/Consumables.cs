/// <summary>
/// The names are part of the saved keys ("EasterEgg" + type), so renaming one loses its saved
/// count.
/// </summary>
public enum Consumables
{
    Oil,
    Pile,
    Tire,
    BreakePad
}
