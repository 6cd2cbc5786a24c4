// Stand-in for the Tapligh ad SDK's TaplighInterface: a loaded ad is ready at once; showing it reports to the listeners.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TaplighInterface : MonoBehaviour
{
    // Set by a test: what the next shown ad reports (e.g. NO_AD_READY fails it, AD_VIDEO_CLOSED_ON_VIEW cancels it); used once.
    public static AdResult NextShowResult = AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW;

    private static TaplighInterface _refrence;
    private string _token;
    private bool _test;
    private readonly HashSet<string> _loaded = new HashSet<string>();

    // The SDK keeps one object for the whole game, made on first use.
    public static TaplighInterface Instance
    {
        get
        {
            if (_refrence == null)
            {
                _refrence = new GameObject("TaplighInterface").AddComponent<TaplighInterface>();
                DontDestroyOnLoad(_refrence.gameObject);
            }
            return _refrence;
        }
    }

    public Action<string> OnLoadReadyListener { get; set; }
    public Action<LoadErrorStatus> OnLoadErrorListener { get; set; }
    public Action<AdResult, string> OnAdListener { get; set; }
    public Action<string> OnRewardReadyListener { get; set; }

    public void SetTestEnable(bool enable)
    {
        _test = enable;
    }

    public void InitializeTapligh(string token)
    {
        _token = token;
    }

    // Test ads load without a token; real ones need the token given to InitializeTapligh.
    public void LoadAd(string adUnitId)
    {
        if (!_test && string.IsNullOrEmpty(_token))
        {
            if (OnLoadErrorListener != null)
            {
                OnLoadErrorListener(LoadErrorStatus.BAD_TOKEN_USED);
            }
            return;
        }
        _loaded.Add(adUnitId);
        if (OnLoadReadyListener != null)
        {
            OnLoadReadyListener(adUnitId);
        }
    }

    // A loaded ad is shown once; without one the show reports NO_AD_READY.
    public void ShowAd(string adUnitId)
    {
        AdResult result = AdResult.NO_AD_READY;
        if (_loaded.Remove(adUnitId))
        {
            result = NextShowResult;
            NextShowResult = AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW;
        }
        if (result == AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW && OnRewardReadyListener != null)
        {
            OnRewardReadyListener(adUnitId);
        }
        if (OnAdListener != null)
        {
            OnAdListener(result, adUnitId);
        }
    }
}
