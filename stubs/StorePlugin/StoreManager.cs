// Stand-in for the in-app billing plug-in's StoreManager: a purchase is answered at once, unpaid (no payment is taken here).
using UnityEngine;

public class StoreManager : MonoBehaviour
{
    public delegate void PurchaseFinishedEvent(PurchaseState state, string itemId, string token);

    public static event PurchaseFinishedEvent OnPurchaseFinishedEvent;

    private static StoreManager _refrence;

    // The plug-in keeps one object for the whole game, made on first use.
    public static StoreManager Instance
    {
        get
        {
            if (_refrence == null)
            {
                _refrence = new GameObject("StoreManager").AddComponent<StoreManager>();
                DontDestroyOnLoad(_refrence.gameObject);
            }
            return _refrence;
        }
    }

    // Unpaid: the purchase fails without a token.
    public void PurchaseItem(string itemId)
    {
        if (OnPurchaseFinishedEvent != null)
        {
            OnPurchaseFinishedEvent(PurchaseState.PurchaseFailed, itemId, string.Empty);
        }
    }
}
