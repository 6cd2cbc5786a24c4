/*
 * Chooses among several interstitial ad systems. IsAdAvailable and ShowAd scan adSystems in array
 * order for the first one that is enabled and has an ad, so the order sets priority. Each show is
 * wrapped by _AdDone, which clears the running flag, calls the caller's callback and then raises
 * OnAdCompleted. Systems can be switched off by a saved number.
 */
using System;
using UnityEngine;

public enum AdShowResult
{
    Failed, CancelledByUser, Showed, Installed
}

public class InterestialAdManager : MonoBehaviour
{
    private static InterestialAdManager _instance;

    public bool isTestMode;
    public InterestialAdSystemBase[] adSystems;

    private Action<AdShowResult, string> doneMethod;
    private bool inited = false;
    private BitwiseFlag flags = new BitwiseFlag();

    public static InterestialAdManager Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        // The first instance to wake stays the singleton; later ones are ignored.
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public event Action<AdShowResult, string> OnAdCompleted;

    public bool IsAdAvailable
    {
        get
        {
            for (int i = 0; i < adSystems.Length; i++)
            {
                if (adSystems[i].IsEnabled && adSystems[i].IsAdAvailable)
                {
                    return true;
                }
            }
            return false;
        }
    }

    void Start()
    {
        // Reapplies the mask saved by SetDisabledSystems when the game starts.
        _SetDisabledSystems(PlayerPrefs.GetInt("adsdisbled", 0));
    }

    public void SetDisabledSystems(int number)
    {
        PlayerPrefs.SetInt("adsdisbled", number);
        _SetDisabledSystems(number);
    }

    private void _SetDisabledSystems(int number)
    {
        BitwiseFlag flag = BitwiseFlag.FromInt(number);
        for (int i = 0; i < adSystems.Length; i++)
        {
            // A set entry i in the flag turns adSystems[i] off. ManualEnabled is not touched, so
            // systems switched off in the inspector stay off.
            adSystems[i].systemEnabled = !flag[i];
        }
    }

    public bool IsAdOnRunning
    {
        get
        {
            // Stored in PlayerData as 1 or 0. ShowAd sets it before handing off, and _AdDone
            // clears it when the system reports back.
            return PlayerData.GetInt("IAOR", 0) == 1;
        }
        set
        {
            if (value)
            {
                PlayerData.SetInt("IAOR",1);
            }
            else
            {
                PlayerData.SetInt("IAOR", 0);
            }
        }
    }

    public void ShowAd(System.Action<AdShowResult, string> doneMethod)
    {
        if (IsAdAvailable)
        {
            for (int i = 0; i < adSystems.Length; i++)
            {
                if (adSystems[i].IsEnabled && adSystems[i].IsAdAvailable)
                {
                    // Only one pending callback is kept, so a second ShowAd before the first
                    // result replaces it.
                    this.doneMethod = doneMethod;
                    IsAdOnRunning = true;
                    adSystems[i].ShowAd(_AdDone);
                    return;
                }
            }
        }
        else
        {
            Debug.Log("Ad not available");
            if (doneMethod != null)
            {
                // With no ad, the caller hears Failed at once with an empty system name, and
                // OnAdCompleted is not raised.
                doneMethod.Invoke(AdShowResult.Failed, string.Empty);
            }
        }
    }

    private void _AdDone(AdShowResult result, string systemName)
    {
        IsAdOnRunning = false;
        if (doneMethod != null)
        {
            doneMethod.Invoke(result, systemName);
        }
        if (OnAdCompleted != null)
        {
            OnAdCompleted.Invoke(result, systemName);
        }
    }
}
