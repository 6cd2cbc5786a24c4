using System;
using UnityEngine;

/// <summary>
/// The daily (Eid) coin gift: shown once a day, the day it was last given is saved in PlayerData
/// as "DailyRewardDate".
/// </summary>
public class DailyRewardSystem : MonoBehaviour
{
    private static DailyRewardSystem _refrence = null;

    public static DailyRewardSystem Instance
    {
        get { return _refrence; }
    }

    public GameObject MyGameObject;
    public int RewardCoin;

    void Awake()
    {
        _refrence = this;
    }

    /// <summary>
    /// Showing the page gives the coins and marks today as given.
    /// </summary>
    public void Active(bool b)
    {
        MyGameObject.SetActive(b);
        if (!b)
            return;
        PlayerData.SetString("DailyRewardDate", DateTime.Now.ToString("yyyy-MM-dd"));
        MainManager.Instance.Coin += RewardCoin;
        SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.DailyRewardCoin);
    }

    public void CheckForFirstShow()
    {
        if (PlayerData.GetString("DailyRewardDate") != DateTime.Now.ToString("yyyy-MM-dd"))
            Active(true);
    }
}
