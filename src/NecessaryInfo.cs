/*
 * Holds the game's inspector-set tuning values and car prefabs, reached through the static
 * Instance that Awake sets. Other scripts read its fields directly. RepairBodyHealthPrice maps a
 * body health state to one of three inspector prices.
 */
using System;
using UnityEngine;

/// <summary>
/// The game's tuning values and shared prefabs, set in the inspector.
/// </summary>
public class NecessaryInfo : MonoBehaviour
{
    [Serializable]
    public class AgahiDetails
    {
        public string Title;
    }

    /// <summary>
    /// Instance stays null until this component's Awake has run, and Unity doesn't order Awake
    /// across scripts, so another script's Awake may read null here.
    /// </summary>
    private static NecessaryInfo _refrence = null;

    public static NecessaryInfo Instance
    {
        get { return _refrence; }
    }

    [Header("Newspaper")]
    public AgahiDetails[] AgahiDetailsClass;

    [Header("Passenger")]
    public float PassengerWithShipmentChangeBuyyed;
    public float PassengerWithShipmentChangeNotBuyyed;
    public float MinTripLength;
    public float MaxTripLength;
    public float GreenLenghTripEnd;
    public float YellowLengthTripEnd;
    public float RedLengthTripEnd;
    public float GreenAreaRatio;
    public float YellowAreaRatio;
    public float RedAreaRatio;
    public float EveryMeterPrice;

    [Header("Car")]
    public GameObject CarControlerHealthFull;
    public GameObject CarControlerHalfHealth;
    public GameObject CarControlerRuined;
    public CarControler MyCarControl;

    [Header("Coins")]
    public string CafeBazaarGameLink;
    public int InstalledAdsGift;
    public int WatchAdsGift;
    public int QuestSkipCoinValue;
    public int mooiiCoinValue;

    [Header("Repair")]
    public float PilePrice;
    public float OilPrice;
    public float BreakePadPrice;
    public float TirePrice;
    public int NormalBodyRepairPrice;
    public int HalfRuinedBodyRepairPrice;
    public int RuinedBodyRepairPrice;

    void Awake()
    {
        // If a second NecessaryInfo wakes later, it replaces this reference, so the last one to
        // wake wins.
        _refrence = this;
    }

    /// <summary>
    /// Normal and HalfRuined each have their own price; any other state falls to
    /// RuinedBodyRepairPrice.
    /// </summary>
    public int RepairBodyHealthPrice(HealthState state)
    {
        switch (state)
        {
            case HealthState.Normal:
                return NormalBodyRepairPrice;
            case HealthState.HalfRuined:
                return HalfRuinedBodyRepairPrice;
            default:
                return RuinedBodyRepairPrice;
        }
    }
}
