/*
 * Ad system backed by the Dgad video plugin. Start registers a result listener and loads a video.
 * ShowAd keeps the caller's callback, shows the video and starts loading the next one. Done,
 * Failed and CancelledByUser report to that callback under systemName.
 */
using UnityEngine;
using DgadUnity;

public class DgAdHelper : InterestialAdSystemBase
{
    private static DgAdHelper _instance;
    private System.Action<AdShowResult, string> done;

    public static DgAdHelper Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    private void Start()
    {
        Dgad.setOnVideoResultListener(new OnVideoResultListener());
        Dgad.initVideo();
        // Reads the manager's isTestMode, so the InterestialAdManager instance must be set by its
        // Awake before this Start runs.
        Dgad.setTest(InterestialAdManager.Instance.isTestMode);
    }

    public override bool IsAdAvailable
    {
        get
        {
            return Dgad.isReadyVideoToShow();
        }
    }

    public override void ShowAd(System.Action<AdShowResult, string> done)
    {
        this.done = done;
        Dgad.showVideo();
        Dgad.initVideo();
    }

    /// <summary>
    /// The stored callback is not cleared, so each report goes to the most recent ShowAd caller;
    /// before any ShowAd, these methods do nothing.
    /// </summary>
    public void Done()
    {
        if (done != null)
        {
            done.Invoke(AdShowResult.Showed, systemName);
        }
    }

    public void Failed()
    {
        if (done != null)
        {
            done.Invoke(AdShowResult.Failed, systemName);
        }
    }

    public void CancelledByUser()
    {
        if (done != null)
        {
            done.Invoke(AdShowResult.CancelledByUser, systemName);
        }
    }
}
