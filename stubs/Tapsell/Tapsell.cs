// Stand-in for the Tapsell ad SDK (old Unity API): a requested ad is ready at once; showing it reports to the reward listener.
using System;
using System.Collections.Generic;

public static class Tapsell
{
    // Set by a test: what the next shown ad reports (null: watched to the end, no reward); used once.
    public static TapsellAdFinishedResult NextShowResult;

    private static string _key;
    private static int _adCount;
    private static readonly HashSet<string> _readyAds = new HashSet<string>();
    private static Action<TapsellAdFinishedResult> _rewardListener;

    public static void initialize(string key)
    {
        _key = key;
    }

    // No network is needed here; ads never expire, so onNoNetwork and onExpiring are not called.
    public static void requestAd(string zoneId, bool cached, Action<TapsellResult> onAdAvailable, Action<string> onNoAdAvailable, Action<TapsellError> onError, Action<string> onNoNetwork, Action<TapsellResult> onExpiring)
    {
        if (string.IsNullOrEmpty(_key))
        {
            onError(new TapsellError());
            return;
        }
        if (string.IsNullOrEmpty(zoneId))
        {
            onNoAdAvailable(zoneId);
            return;
        }
        TapsellResult result = new TapsellResult();
        result.adId = zoneId + "-" + (++_adCount);
        _readyAds.Add(result.adId);
        onAdAvailable(result);
    }

    public static void setRewardListener(Action<TapsellAdFinishedResult> listener)
    {
        _rewardListener = listener;
    }

    // An ad is shown once; an unknown or used id shows nothing and reports an unfinished ad.
    public static void showAd(string adId, TapsellShowOptions options)
    {
        TapsellAdFinishedResult result = new TapsellAdFinishedResult();
        if (adId != null && _readyAds.Remove(adId))
        {
            if (NextShowResult != null)
            {
                result = NextShowResult;
            }
            else
            {
                result.completed = true;
            }
            NextShowResult = null;
        }
        if (_rewardListener != null)
        {
            _rewardListener(result);
        }
    }
}
