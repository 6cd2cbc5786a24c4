/*
 * Ad system backed by the Tapsell SDK. It keeps one requested ad id, marking it available when the
 * request succeeds and unavailable when it expires or is shown, and requests a replacement right
 * after each show. The finish listener maps the SDK's completed and rewarded flags to AdShowResult
 * for the stored callback.
 */
using System;
using UnityEngine;

public class TapsellHelper : InterestialAdSystemBase
{
    public string tapsellKey;
    public bool onlyShowCachedAds;
    private Action<AdShowResult, string> _done;
    private string adID;
    private bool isAvailable;


    public override bool IsAdAvailable
    {
        get
        {
            return isAvailable;
        }
    }

    // Use this for initialization
    private void Start()
    {
        Tapsell.initialize(tapsellKey);
        RequestAd();
        Tapsell.setRewardListener(_Finished);
    }

    private void RequestAd()
    {
        // No-ad, error and no-network answers leave isAvailable unchanged, so the system stays
        // unavailable until a later request succeeds.
        Tapsell.requestAd("YOUR_TAPSELL_ZONE_ID", onlyShowCachedAds, onAdAvailableAction, onNoAdAvailableAction, onErrorAction, onNoNetworkAction, onExpiringAction);
    }

    public override void ShowAd(Action<AdShowResult, string> done)
    {
        _done = done;
        TapsellShowOptions options = new TapsellShowOptions();
        // The back button is disabled during the ad, rotation is locked to landscape, and
        // immersive mode and showDialog are off.
        options.backDisabled = true;
        options.immersiveMode = false;
        options.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
        options.showDialog = false;
        Tapsell.showAd(adID, options);
        isAvailable = false;
        RequestAd();
    }

    private void _Finished(TapsellAdFinishedResult result)
    {
        if (_done != null)
        {
            // Completed and rewarded gives Installed, completed alone gives Showed, and anything
            // not completed gives CancelledByUser; the callback is not cleared afterwards.
            if (result.completed)
            {
                if (result.rewarded)
                {
                    _done.Invoke(AdShowResult.Installed, systemName);
                }
                else
                {
                    _done.Invoke(AdShowResult.Showed, systemName);
                }
            }
            else
            {
                _done.Invoke(AdShowResult.CancelledByUser, systemName);
            }
        }
    }

    private void onAdAvailableAction(TapsellResult result)
    {
        adID = result.adId;
        isAvailable = true;
    }

    private void onExpiringAction(TapsellResult result)
    {
        // An expiry for an older id is ignored, so the current ad stays available.
        if (result.adId == adID)
        {
            isAvailable = false;
        }
    }

    private void onNoAdAvailableAction(string result)
    {
    }

    private void onErrorAction(TapsellError error)
    {
    }

    private void onNoNetworkAction(string result)
    {
    }
}
