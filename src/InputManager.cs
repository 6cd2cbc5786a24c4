using System;
using UnityEngine;

// Which UI groups take pointer input, and the cameras the input is seen through.
public static class InputManager
{
    public static Camera[] InputCamerasArr;

    private static UiGroups[] _activeGroups = (UiGroups[])Enum.GetValues(typeof(UiGroups));

    public static void SetActiveUIGroups(UiGroups[] groups)
    {
        _activeGroups = groups;
    }

    public static bool IsActive(UiGroups group)
    {
        return Array.IndexOf(_activeGroups, group) >= 0;
    }
}
