using UnityEngine;

/// <summary>
/// The in-ride settings panel: it takes effect (shows) only while the ride is paused.
/// </summary>
public class SettingsInformation : MonoBehaviour
{
    private static SettingsInformation _refrence = null;

    public static SettingsInformation Instance
    {
        get { return _refrence; }
    }

    public GameObject SettingsPanel;
    public GameObject RadioOnMark;

    void Awake()
    {
        _refrence = this;
    }

    public void SetEffective()
    {
        SettingsPanel.SetActive(true);
    }

    public void NotEffective()
    {
        SettingsPanel.SetActive(false);
    }

    /// <summary>
    /// Shows the radio as off once the ride has stopped it.
    /// </summary>
    public void RadioOff()
    {
        RadioOnMark.SetActive(false);
    }
}
