/*
 * Debug panel for interstitial ads and focus events. A button calls ShowAd, which asks the shared
 * ad manager for an ad and writes the result name into Log. Every frame, Av shows whether any ad
 * is ready and FocousTest mirrors a log string kept in PlayerData under the key used by fouc.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdTest : MonoBehaviour
{
    public Text Log;
    public Text Av;
    public Text FocousTest;

    public void ShowAd()
    {
        if (InterestialAdManager.Instance.IsAdAvailable)
        {
            // This runs only when an ad is ready; otherwise the manager is not called and Log
            // keeps its previous text.
            InterestialAdManager.Instance.ShowAd((result, s) =>
            {
                switch (result)
                {
                    case AdShowResult.Failed:
                        Log.text = "Failed";
                        break;
                    case AdShowResult.CancelledByUser:
                        Log.text = "CancelledByUser";
                        break;
                    case AdShowResult.Showed:
                        Log.text = "Showed";
                        break;
                    case AdShowResult.Installed:
                        Log.text = "Installed";
                        break;
                    default:
                        break;
                }
            });
        }
    }


    private void Update()
    {
        Av.text = "Ad Availbe =" + InterestialAdManager.Instance.IsAdAvailable;
        FocousTest.text = fouc;
    }

    /// <summary>
    /// Every read and write goes straight to PlayerData, so any code reading the same key sees the
    /// same text.
    /// </summary>
    public string fouc
    {
        get
        {
            return PlayerData.GetString("afasfaf", string.Empty);
        }
        set
        {
            PlayerData.SetString("afasfaf", value); 
        }
    }

    /// <summary>
    /// Unity passes true when the application gains focus, so a line with the current Time.time is
    /// appended each time focus returns; losing focus adds nothing.
    /// </summary>
    private void OnApplicationFocus(bool pauseStatus)
    {
        if (pauseStatus)
        {
            fouc = fouc + "Minimiz - Time :" + Time.time + System.Environment.NewLine;
        }
    }

    public void Clear()
    {
        fouc = string.Empty;
    }
}
