using UnityEngine;

/// <summary>
/// Proxy for the Java interface ir.adad.client.InterstitialAdListener; Java finds these methods by
/// name.
/// </summary>
public class InterstitialAdListener : AndroidJavaProxy
{
    public InterstitialAdListener() : base("ir.adad.client.InterstitialAdListener") { }

    void onAdLoaded()
    {
        Debug.Log("Interstitial ad loaded");
    }

    void onAdFailedToLoad()
    {
        Debug.Log("Interstitial ad failed to load");
    }

    void onInterstitialAdDisplayed()
    {
        Debug.Log("Interstitial ad displayed");
    }

    void onInterstitialClosed()
    {
        Debug.Log("Interstitial ad closed");
    }
}
