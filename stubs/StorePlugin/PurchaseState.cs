// Stand-in for the in-app billing plug-in's PurchaseState: how a purchase or restore ended.
public enum PurchaseState
{
    PurchaseSuccessful, PurchaseSuccessfulNoAlarm, PurchaseFailed, RestoreSuccessful, RestoreFailed
}
