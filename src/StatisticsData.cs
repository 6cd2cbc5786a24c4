/*
 * Keeps the player's running totals by type in PlayerData; Awake makes the last woken component
 * the shared Instance, which stays null until then, GetValue reads a total that starts at 0, and
 * AddSdValue adds to it.
 */
using UnityEngine;

/// <summary>
/// The player's running totals, saved in PlayerData as "SD" + the type's name.
/// </summary>
public class StatisticsData : MonoBehaviour
{
    public enum SDType
    {
        PlayCount,
        TotalDistance,
        WatchAdVideo,
        PassengerPickUpCount,
        PassengerDropOffCount,
        TaxiFare
    }

    private static StatisticsData _refrence = null;

    public static StatisticsData Instance
    {
        get { return _refrence; }
    }

    void Awake()
    {
        _refrence = this;
    }

    public float GetValue(SDType type)
    {
        return PlayerData.GetFloat("SD" + type, 0f);
    }

    public void AddSdValue(SDType type, float value = 1)
    {
        // Reads the saved total, then writes the sum: with TaxiFare at 12 and value 5 it stores
        // 17, and with no value given it counts one.
        PlayerData.SetFloat("SD" + type, GetValue(type) + value);
    }
}
