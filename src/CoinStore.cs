/*
 * Starts an ad and turns its result into a sub-dialog: watched, installed, cancelled, or anything
 * else as failed. The coins are paid by answering those dialogs, not here.
 */
using UnityEngine;

// The coin shop. A video ad earns coins: the dialog for its result pays them when answered.
public class CoinStore : MonoBehaviour
{
    public enum CoinStoreState
    {
        ShopCoin
    }

    public void OnVideoAdClick()
    {
        InterestialAdManager.Instance.ShowAd((result, system) =>
        {
            switch (result)
            {
                case AdShowResult.Showed:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.SuccesfullWatchingAdsForCoin);
                    break;
                case AdShowResult.Installed:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.SuccesfullInstallingAdsForCoin);
                    break;
                case AdShowResult.CancelledByUser:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.AdsCancelledByUser);
                    break;
                // Every result other than the three above, failures included, shows the failure
                // dialog.
                default:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.AdsFailed);
                    break;
            }
        });
    }
}
