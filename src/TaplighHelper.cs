/*
 * Ad system backed by the Tapligh plugin and driven by its events. Start initializes the plugin,
 * subscribes to load, ad and reward events, and requests a load. Load events set isAdAvailable.
 * Every ad event clears it, reports the outcome to the callback stored by ShowAd, and requests the
 * next load.
 */
using UnityEngine;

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
        // Test mode is turned off before initialization.
        TaplighInterface.Instance.SetTestEnable(false);
        TaplighInterface.Instance.InitializeTapligh(taplighID);

        TaplighInterface.Instance.OnLoadReadyListener += OnLoadReadyListener;
        TaplighInterface.Instance.OnLoadErrorListener += OnLoadErrorListener;
        TaplighInterface.Instance.OnAdListener += OnAdListener;
        TaplighInterface.Instance.OnRewardReadyListener += OnRewardReadyListener;

        // The handlers are attached before this first load, so they are in place when its ready or
        // error event arrives.
        CheckAvailability();
    }

    private void OnRewardReadyListener(string obj)
    {

    }

    private void OnAdListener(AdResult arg1, string arg2)
    {
        // Any ad event ends the current ad, so availability is cleared here and only a new load's
        // ready event sets it again.
        isAdAvailable = false;
        switch (arg1)
        {
            case AdResult.NO_INTERNET_ACSSES:
            case AdResult.BAD_TOKEN_USED:
            case AdResult.NO_AD_READY:
            case AdResult.INTERNAL_ERROR:
            case AdResult.LOAD_ERROR_STATUS:
                // Network, token, load and internal errors all count as a failed show for any
                // pending callback.
                Report(AdShowResult.Failed);
                break;
            // A click, an image close or a video close after full view reports Showed, and a video
            // closed early CancelledByUser; only the first of them for one show reaches the
            // manager's callback. A full view without close reports nothing.
            case AdResult.AD_AVAILABLE:
                break;
            case AdResult.AD_VIEWED_COMPLETELY:
                break;
            case AdResult.AD_CLICKED:
                Report(AdShowResult.Showed);
                break;
            case AdResult.AD_IMAGE_CLOSED:
                Report(AdShowResult.Showed);
                break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                Report(AdShowResult.Showed);
                break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW:
                Report(AdShowResult.CancelledByUser);
                break;
            default:
                break;
        }
        CheckAvailability();
    }

    // The show's callback runs once; it is cleared before it is called.
    private void Report(AdShowResult result)
    {
        System.Action<AdShowResult, string> shown = done;
        done = null;
        if (shown != null)
            shown.Invoke(result, systemName);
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
        // The callback is kept until Report runs; a second ShowAd before that replaces it.
        this.done = done;
        TaplighInterface.Instance.ShowAd("YOUR_TAPLIGH_AD_UNIT_ID");
    }

    private void ShowAdDone()
    {
        CheckAvailability();
    }

    public void CheckAvailability()
    {
        // Cleared first so IsAdAvailable stays false until OnLoadReadyListener reports a loaded
        // ad.
        isAdAvailable = false;

        TaplighInterface.Instance.LoadAd("YOUR_TAPLIGH_AD_UNIT_ID");
    }

    private void onAdAvaileVideo(bool isAvailable)
    {

    }
}
