// Stand-in for the in-app billing plug-in's StoreManager: a purchase is answered at once, unpaid unless a test sets Paid (no
// payment is taken here).
using System;
using UnityEngine;

public class StoreManager : MonoBehaviour
{
    public delegate void PurchaseFinishedEvent(PurchaseState state, string itemId, string token);

    public static event PurchaseFinishedEvent OnPurchaseFinishedEvent;

    // Unpaid unless a test sets this.
    public static bool Paid;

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

    // Paid: the purchase succeeds with a token of its own; unpaid: it fails without one.
    public void PurchaseItem(string itemId)
    {
        if (OnPurchaseFinishedEvent != null)
        {
            OnPurchaseFinishedEvent(Paid ? PurchaseState.PurchaseSuccessful : PurchaseState.PurchaseFailed, itemId, Paid ? Guid.NewGuid().ToString("N") : string.Empty);
        }
    }
}
