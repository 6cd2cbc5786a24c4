/*
 * Bridges Unity to an Android ad plugin through JNI. Start runs Initinalize once, which stores the
 * current activity and the plugin singleton in static fields. The banner and interstitial methods
 * then forward calls to that singleton, passing AdListener or InterstitialAdListener proxies that
 * receive callbacks from Java.
 */
using UnityEngine;

public class AdadPlugin : MonoBehaviour
{
    public static AndroidJavaObject activity;
    public static AndroidJavaClass pluginClass;
    static public AndroidJavaObject adadUnityObject = null;
    /// <summary>
    /// Static, so a second AdadPlugin instance reuses the first one's setup instead of initializing
    /// again.
    /// </summary>
    public static bool adadInitialized = false;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {

        Debug.Log("start");
        // Setup must come before RefreshAdad, since every call below goes through adadUnityObject,
        // which stays null until Initinalize succeeds.
        Initinalize();
        MainManager.Instance.RefreshAdad();
    }

    public void Initinalize()
    {
        if (!adadInitialized)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            pluginClass = new AndroidJavaClass("ir.adad.client.AdadUnityPlugin");
            if (pluginClass != null)
            {
                adadUnityObject = pluginClass.CallStatic<AndroidJavaObject>("getInstance");
                adadUnityObject.Call("initializeAdad", new object[] { activity });
                adadInitialized = true;
            }
        }
    }

    public void CreateBannerAds(AdListener listener)
    {
        adadUnityObject.Call("createBannerAds", new object[] { activity, "center", "bottom", listener });
    }

    public void DisableBannerAds()
    {
        adadUnityObject.Call("disableBannerAds");
    }

    public void EnableBannerAds()
    {
        adadUnityObject.Call("enableBannerAds");
    }

    public void PrepareInterstitial()
    {
        adadUnityObject.Call("prepareInterstitial", new object[] { new InterstitialAdListener() });
    }

    public void ShowInterstitial()
    {
        adadUnityObject.Call("showInterstitial", new object[] { activity });
    }
}

/// <summary>
/// AndroidJavaProxy routes the Java interface's calls to the C# methods with matching names, so
/// these method names and parameters must match that interface.
/// </summary>
public class AdListener : AndroidJavaProxy
{
    public AdListener() : base("ir.adad.client.AdListener") { }

    void onAdLoaded()
    {
        Debug.Log("Banner ad loaded");
    }

    void onAdFailedToLoad()
    {
        Debug.Log("Banner ad failed to load");
    }

    void onMessageReceive(string message)
    {
        Debug.Log("Message recived: " + message);
    }

    void onRemoveAdsRequested()
    {
        Debug.Log("Banner Ad, remove ads requested");
    }
}
