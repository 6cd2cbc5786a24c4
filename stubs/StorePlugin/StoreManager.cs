// Stand-in for the in-app billing plug-in's StoreManager: a purchase is answered at once, unpaid unless a test set it.
using System;
using UnityEngine;

public class StoreManager : MonoBehaviour
{
    public delegate void PurchaseFinishedEvent(PurchaseState state, string itemId, string token);

    public static event PurchaseFinishedEvent OnPurchaseFinishedEvent;

    // Set by a test: how the next purchase ends (e.g. PurchaseSuccessful); used once.
    public static PurchaseState NextPurchaseResult = PurchaseState.PurchaseFailed;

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

    // A paid purchase gets a new token; an unpaid one an empty token.
    public void PurchaseItem(string itemId)
    {
        PurchaseState state = NextPurchaseResult;
        NextPurchaseResult = PurchaseState.PurchaseFailed;
        bool paid = state == PurchaseState.PurchaseSuccessful || state == PurchaseState.PurchaseSuccessfulNoAlarm || state == PurchaseState.RestoreSuccessful;
        string token = paid ? Guid.NewGuid().ToString("N") : string.Empty;
        if (OnPurchaseFinishedEvent != null)
        {
            OnPurchaseFinishedEvent(state, itemId, token);
        }
    }
}
