using System;
using UnityEngine;

/// <summary>
/// Which optional features this build turns on, set in the inspector.
/// </summary>
public class FeaturesSystem : MonoBehaviour
{
    [Serializable]
    public class Features
    {
        public bool DailyReward;
    }

    private static FeaturesSystem _refrence = null;

    public static FeaturesSystem Instance
    {
        get { return _refrence; }
    }

    public Features CurrentFeatures = new Features();

    void Awake()
    {
        _refrence = this;
    }

    public Features GetCurrentFeatures()
    {
        return CurrentFeatures;
    }
}
