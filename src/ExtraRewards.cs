/*
 * Manages the extra-reward page: two progress windows, one for total distance toward 500000 and
 * one for watched ad videos toward 200, each unlocking a one-time reward. Claims are stored as 0/1
 * integers in PlayerData, and each claim handler checks its flag before granting, so a reward is
 * given at most once. Instance is set in Awake, and Start subscribes to both windows' OnCorrect
 * events. AlrarenOzve and AlrarenOzvNist grant and remove both rewards together, outside the
 * progress thresholds.
 */
using UnityEngine;

public class ExtraRewards : MonoBehaviour
{
    /// <summary>
    /// Set to the most recently awakened instance; null before any Awake.
    /// </summary>
    private static ExtraRewards _refrence = null;

    public static ExtraRewards Instance { get { return _refrence; } }

    private void Awake()
    {

        _refrence = this;

    }
    public Sprite BenzAvatar;

    public ExtraRewardWindow DistanceExtraWindow;
    public ExtraRewardWindow NazarDriverExtraWindow;

    public bool NazarDriverCorrected
    {
        // Any stored value other than 1 reads as false.
        get { return PlayerData.GetInt("NazarDriverCorrected", 0) == 1 ? true : false; }
        set
        {
            if (value)
            {
                PlayerData.SetInt("NazarDriverCorrected", 1);
            }
            else
            {
                PlayerData.SetInt("NazarDriverCorrected", 0);
            }
        }
    }
    public bool BenzClassicCorrected
    {
        get { return PlayerData.GetInt("BenzClassicCorrected", 0) == 1 ? true : false; }
        set
        {
            if (value)
            {
                PlayerData.SetInt("BenzClassicCorrected", 1);
            }
            else
            {
                PlayerData.SetInt("BenzClassicCorrected", 0);
            }
        }
    }

    public GameObject MyGameObjectPanel;

    void Start()
    {
        DistanceExtraWindow.OnCorrect += DistanceExtraWindow_OnCorrect;
        NazarDriverExtraWindow.OnCorrect += NazarDriverExtraWindow_OnCorrect;
    }

    public void Refresh()
    {
        // Does nothing while the panel is hidden; ShowPage initialises the windows when the panel
        // opens.
        if (MyGameObjectPanel.activeSelf)
        {
            // The same progress as ShowPage, so a reached reward keeps its claim button.
            DistanceExtraWindow.Init(Mathf.RoundToInt(StatisticsData.Instance.GetValue(StatisticsData.SDType.TotalDistance)), 500000, BenzClassicCorrected);
            NazarDriverExtraWindow.Init(Mathf.RoundToInt(StatisticsData.Instance.GetValue(StatisticsData.SDType.WatchAdVideo)), 200, NazarDriverCorrected);
        }
    }

    public void ShowPage()
    {
        MyGameObjectPanel.SetActive(true);

          DistanceExtraWindow.Init(Mathf.RoundToInt(StatisticsData.Instance.GetValue(StatisticsData.SDType.TotalDistance)), 500000,BenzClassicCorrected);
        NazarDriverExtraWindow.Init(Mathf.RoundToInt(StatisticsData.Instance.GetValue(StatisticsData.SDType.WatchAdVideo)), 200, NazarDriverCorrected);
    }

    private void NazarDriverExtraWindow_OnCorrect(ExtraRewardWindow.type obj)
    {
        if (!NazarDriverCorrected)
        {
            NazarDriverCorrected = true;
            // Index 4 is the driver this reward unlocks; AlrarenOzve and AlrarenOzvNist use the
            // same index.
            DataBase.Instance.Drivers[4].Purchased = true;
            ShowThingsSystem.Instance.Active(DataBase.Instance.Drivers[4].DefultSprite, DataBase.Instance.Drivers[4].FarsiName);
        }
    }

    private void DistanceExtraWindow_OnCorrect(ExtraRewardWindow.type obj)
    {
        if (!BenzClassicCorrected)
        {
            BenzClassicCorrected = true;
            PlayerInformation.Instance.AddCar(CarType.PersonalOldBenz);
            ShowThingsSystem.Instance.Active(BenzAvatar, "ﻚﯿﺳﻼﻛ ﺰﻨﺑ");
        }

    }
    public void Close()
    {
        MyGameObjectPanel.SetActive(false);
    }
    /// <summary>
    /// Name of the car added by AlrarenOzve; the text "none" means no car is recorded.
    /// </summary>
    public string AlrarenBenzName
    {
        get
        {
            return PlayerData.GetString("AlrarenBenzName", "none");
        }
        set
        {
            PlayerData.SetString("AlrarenBenzName", value);
        }
    }

    public void AlrarenOzve()
    {
        // The car is only added when none is recorded, so repeated calls add no second car, while
        // the driver is unlocked on every call.
        if (AlrarenBenzName == "none")
        {
            BenzClassicCorrected = true;
            PlayerInformation.Instance.AddCar(CarType.PersonalOldBenz);

            // The new car's name is read right after AddCar so AlrarenOzvNist can remove it by
            // name.
            AlrarenBenzName = (PlayerInformation.Instance.LastMakedCarName);
        }
        NazarDriverCorrected = true;
        DataBase.Instance.Drivers[4].Purchased = true;
    }

    /// <summary>
    /// Undoes AlrarenOzve. It clears both flags, removes the car by its stored name, and restores
    /// "none".
    /// </summary>
    public void AlrarenOzvNist()
    {
        BenzClassicCorrected = false;
        NazarDriverCorrected = false;
        PlayerInformation.Instance.RemoveCar(AlrarenBenzName);
        AlrarenBenzName = "none";
        DataBase.Instance.Drivers[4].Purchased = false;
    }
}
