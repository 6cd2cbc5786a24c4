/*
 * Shows progress toward one extra reward as a remaining count and a green bar, and reports a claim
 * through OnCorrect with this window's CurrentType.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtraRewardWindow : MonoBehaviour
{

    public type CurrentType;

    public Text CurrentValueText;
    public GameObject FullObj;
    public GameObject NonFullObj;
    public GameObject TickObj;
    public RectTransform GreenBarRectTransform;


    public enum type
    {
        Distance,
        NazarDriver

    }
    public event System.Action<type> OnCorrect;
 
    /// <summary>
    /// Exactly one of tick, full or non-full is shown: the tick when already claimed, full once
    /// current reaches max, otherwise the remaining amount with separators.
    /// </summary>
    public void Init(int current, int max, bool corrected)
    {
        int leftToFinish = (max - current);


        if (corrected)
        {
            NonFullObj.SetActive(false);
            FullObj.SetActive(false);
            TickObj.SetActive(true);
        }
        else
        {
            TickObj.SetActive(false);
            if (leftToFinish <= 0)
            {
                FullObj.SetActive(true);
                NonFullObj.SetActive(false);
            }
            else
            {
                CurrentValueText.text = MathHelper.GetStringWithComma(leftToFinish);
                FullObj.SetActive(false);
                NonFullObj.SetActive(true);
            }
        }
        Vector2 p = GreenBarRectTransform.sizeDelta;
        // The bar is 350 units wide at max, e.g. 100 of 200 gives 175; values past max are capped
        // at 350.
        p.x = (current * 350) / (float)max;
        if (p.x > 350) p.x = 350;

        GreenBarRectTransform.sizeDelta = p;

    }

    public void OnClickCorrect()
    {
        // With no subscriber, nothing is reported and the tick is not shown.
        if (OnCorrect != null)
        {
            OnCorrect(CurrentType);

            NonFullObj.SetActive(false);
            FullObj.SetActive(false);
            TickObj.SetActive(true);
        }
    }

    public void OnClick()
    {
        // The dialog is chosen by whether an ad is available at this moment.
        if (InterestialAdManager.Instance.IsAdAvailable)
            SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.WantSeeVidoeAdAndGetCoin, string.Empty, string.Empty);
        else
            SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.NoVideoAdAvailbe, string.Empty, string.Empty);

    }
}
