/*
 * Starts in-app purchases for the entries in items and reports each result through one stored
 * callback, doneMethod. Buy looks up the item by exact id and records its id and index as the
 * single purchase in progress. It then sends the purchase either through VelmeRel.Alraren or
 * through StoreManager, depending on the market VelmeRel.Alraren reports. StoreManager results
 * arrive in an event handler that ignores other item ids, and the InAppPurchaseDone and
 * InAppPurchaseFailed entry points report completions that come from outside the class.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class InAppPurchases : MonoBehaviour
{
    private static InAppPurchases _instance;

    public string base64Key;

    #region Item Const
    public StoreItems[] items;
    #endregion

    public event logged OnLog;

    private string correctWaitText;

    #region InAppPurchaseDone Delegate
    public delegate void inAppPurchaseDoneDelegate(int index, bool successful, string desc);
    /// <summary>
    /// Each call to Buy replaces this callback, so only the most recent purchase request is
    /// notified.
    /// </summary>
    public inAppPurchaseDoneDelegate doneMethod;
    #endregion

    void Start()
    {
        StoreManager.OnPurchaseFinishedEvent += new StoreManager.PurchaseFinishedEvent(StoreManager_OnPurchaseFinishedEvent);
    }

    void StoreManager_OnPurchaseFinishedEvent(PurchaseState state, string itemId, string token)
    {
        // Ignores results for any item other than the one recorded by the most recent Buy.
        if (currentItemId != itemId)
            return;

        switch (state)
        {
            // Successful and restored purchases both report success, while either failure state
            // reports failure. The store token or message is passed through as the description.
            case PurchaseState.PurchaseSuccessful:
            case PurchaseState.PurchaseSuccessfulNoAlarm:
                if (doneMethod != null)
                    doneMethod(currentItemIndex, true, token);
                break;
            case PurchaseState.PurchaseFailed:
                if (doneMethod != null)
                    doneMethod(currentItemIndex, false, token);
                break;
            case PurchaseState.RestoreSuccessful:
                if (doneMethod != null)
                    doneMethod(currentItemIndex, true, token);
                break;
            case PurchaseState.RestoreFailed:
                if (doneMethod != null)
                    doneMethod(currentItemIndex, false, token);
                break;
            default:
                break;
        }
    }

    public static InAppPurchases Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    int index;
    float time;
    string currentItemId;
    int currentItemIndex;
    /// <summary>
    /// Items are matched by exact, case-sensitive id. An unknown id leaves index at -1, and the
    /// given action is called at once with -1, false and a message, while the current purchase
    /// fields and doneMethod stay unchanged.
    /// </summary>
    public void Buy(string id, inAppPurchaseDoneDelegate action = null)
    {
        int index = -1;
        for (int ii = 0; ii < items.Length; ii++)
        {
            if (items[ii].id == id)
            {
                index = ii;
                break;
            }
        }

        if (index >= 0 && index < items.Length)
        {
            currentItemId = id;
            currentItemIndex = index;
            doneMethod = action;



            if (VelmeRel.Alraren.Instance.Market == VelmeRel.Markets.HamrahAval)
            {
                Debug.Log("Market is HamrahAval");
                // This path reports "done" or "notdone" instead of a store token. An error
                // message, when there is one, is shown in a sub-dialog and is not sent to
                // doneMethod.
                VelmeRel.Alraren.Purchase(currentItemIndex, (done) =>
                {
                    if (doneMethod == null)
                        return;

                    if (done)
                        doneMethod(currentItemIndex, true, "done");
                    else
                        doneMethod(currentItemIndex, false, "notdone");
                }, (err) =>
                {
                    if (!string.IsNullOrEmpty(err))
                        SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.CustomMessage, err);
                });

            }
            else
            {
                Debug.Log("Market is Irancell");
                StoreManager.Instance.PurchaseItem(id);
            }
        }
        else
        {
            if (action != null)
                action(index, false, "Index Out Of Range");
        }
    }

    /// <summary>
    /// Waits the given number of seconds and then reports success for the index with a fixed token
    /// string.
    /// </summary>
    IEnumerator DoIAPIn(float wait, int index)
    {
        yield return new WaitForSeconds(wait);

        if (doneMethod != null)
        {
            doneMethod(index, true, "[simulated_token]");
        }
    }

    /// <summary>
    /// Matches ids without regard to case by lowering both sides, then reports success for the
    /// first match. When no item matches, no callback is made.
    /// </summary>
    public void InAppPurchaseDone(string id, string token)
    {
        for (int ii = 0; ii < items.Length; ii++)
        {
            if (items[ii].id.ToLower() == id.ToLower())
            {
                InAppPurchaseDone(ii, token);
                return;
            }
        }
    }

    public void InAppPurchaseDone(int index, string token)
    {
        if (doneMethod != null)
        {
            doneMethod(index, true, token);
        }
    }

    public void InAppPurchaseFailed(string message)
    {
        if (doneMethod != null)
        {
            doneMethod(index, false, message);
        }
    }

    public void Log(string s)
    {
        if (OnLog != null)
        {
            OnLog(s);
        }
    }

    public delegate void logged(string log);
}

[System.Serializable]
public class StoreItems
{
    public string id;
    public bool isConsumable;
}
