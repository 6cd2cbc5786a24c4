/// <summary>
/// Menu panels by name; LoginPage is the default 0.
/// </summary>
public enum UIPanel
{
    LoginPage,
    LogoPage,
    FirstPage,
    SelectCar,
    SelectMap
}
