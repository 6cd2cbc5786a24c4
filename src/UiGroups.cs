/// <summary>
/// Input groups for a UiObject; General is the only one.
/// </summary>
public enum UiGroups
{
    General
}
