/*
 * Base for one ad provider: subclasses report availability and show ads, calling done with
 * systemName. IsEnabled requires both the inspector switch and the manager's flag.
 */
using System;
using UnityEngine;


public abstract class InterestialAdSystemBase : MonoBehaviour
{
    public string systemName;
    public abstract bool IsAdAvailable { get; }
    public bool ManualEnabled = true;
    [HideInInspector]
    public bool systemEnabled = true;
    public bool IsEnabled
    {
        get { return (ManualEnabled && systemEnabled); }
    }
    public abstract void ShowAd(System.Action<AdShowResult, string> done);
}
