using UnityEngine;

/// <summary>
/// Availability follows Tapligh callbacks. It is false from Start until the load-ready callback
/// fires.
/// </summary>
public class TaplighHelper : InterestialAdSystemBase
{
    public string taplighID;
    private bool isAdAvailable;
    private System.Action<AdShowResult, string> done;

    public override bool IsAdAvailable
    {
        get
        {
            return isAdAvailable;
        }
    }

    // Use this for initialization

    private void Start()
    {
        isAdAvailable = false;
        // Test mode is turned off here, whatever InterestialAdManager.isTestMode says.
        TaplighInterface.Instance.SetTestEnable(false);
        TaplighInterface.Instance.InitializeTapligh(taplighID);

        // Listeners are attached before the first load request so its result reaches them.
        TaplighInterface.Instance.OnLoadReadyListener += OnLoadReadyListener;
        TaplighInterface.Instance.OnLoadErrorListener += OnLoadErrorListener;
        TaplighInterface.Instance.OnAdListener += OnAdListener;
        TaplighInterface.Instance.OnRewardReadyListener += OnRewardReadyListener;

        CheckAvailability();
    }

    private void OnRewardReadyListener(string obj)
    {

    }

    private void OnAdListener(AdResult arg1, string arg2)
    {
        // Any ad event clears availability, and CheckAvailability at the end requests a new ad.
        isAdAvailable = false;
        switch (arg1)
        {
            case AdResult.NO_INTERNET_ACSSES:
            case AdResult.BAD_TOKEN_USED:
            case AdResult.NO_AD_READY:
            case AdResult.INTERNAL_ERROR:
            case AdResult.LOAD_ERROR_STATUS:
                done.Invoke(AdShowResult.Failed, systemName);
                break;
            // Only a click or a close after full view reports Showed. A video closed early, an
            // image close and a full view without close report nothing, so the manager's callback
            // does not run for them.
            case AdResult.AD_AVAILABLE:
                break;
            case AdResult.AD_VIEWED_COMPLETELY:
                break;
            case AdResult.AD_CLICKED:
                done.Invoke(AdShowResult.Showed, systemName);
                break;
            case AdResult.AD_IMAGE_CLOSED:
                break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                done.Invoke(AdShowResult.Showed, systemName);
                break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW:
                break;
            default:
                break;
        }
        CheckAvailability();
    }

    private void OnLoadErrorListener(LoadErrorStatus obj)
    {
        isAdAvailable = false;
    }

    private void OnLoadReadyListener(string obj)
    {
        isAdAvailable = true;
    }

    public override void ShowAd(System.Action<AdShowResult, string> done)
    {
        this.done = done;
        TaplighInterface.Instance.ShowAd("YOUR_TAPLIGH_AD_UNIT_ID");
    }

    private void ShowAdDone()
    {
        CheckAvailability();
        if ((object)done == null)
        {
            return;
        }
    }

    /// <summary>
    /// Availability stays false until OnLoadReadyListener reports the new ad.
    /// </summary>
    public void CheckAvailability()
    {
        isAdAvailable = false;

        TaplighInterface.Instance.LoadAd("YOUR_TAPLIGH_AD_UNIT_ID");
    }

    private void onAdAvaileVideo(bool isAvailable)
    {

    }
}
