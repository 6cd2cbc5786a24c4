/*
 * Test screen for the ad manager: one button prints whether an ad is available, the other shows
 * one. Both stamp the time with one decimal, giving text such as "Showed at 12.3".
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneController : MonoBehaviour
{
    private static SceneController _instance;

    public static SceneController Instance
    {
        get
        {
            return _instance;
        }
    }

    public InterestialAdManager manager;
    public Text resultText;
    public Text availableText;
    public Text testText;

    private void Awake()
    {
        _instance = this;
    }

    public void CheckButton_Click()
    {
        availableText.text = manager.IsAdAvailable + " at " + Time.time.ToString("0.0");
    }

    public void ShowButton_Click()
    {
        manager.ShowAd(_Done);
    }

    private void _Done(AdShowResult obj,string s)
    {
        resultText.text = obj + " at " + Time.time.ToString("0.0");
    }
}
