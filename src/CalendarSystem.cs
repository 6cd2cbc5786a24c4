/*
 * Works out whether today falls in a holiday period, using a date fetched from a world time
 * service and caching the answer for EveryTime seconds. GetEidDay answers from the cache, from
 * TestMode, or with None when offline. Otherwise it stores the callback and waits for OnDone or
 * OnError, which update the cache and call it. Start triggers one check after five seconds so
 * later calls can hit the cache.
 */
using System;
using UnityEngine;
public class CalendarSystem : MonoBehaviour
{
    [Serializable]
    public class EidDaysDate
    {
        public int Year;
        public int Month;
        public int Day;
    }
    public enum EidDay
    {
        None, CharshanbeSoori, EidDay, Sizdahbedar
    }
    public EidDay CurrentDay;
    public float lastTime;
    /// <summary>
    /// Seconds a cached result stays valid; 600 is ten minutes.
    /// </summary>
    public float EveryTime = 600;
    public bool TestMode;
    public EidDaysDate CharshanbeSooriDate;
    public EidDaysDate SizdebedarDate;
    public DateTime LastRefreshTime;
    public DateTime LastRefreshLocalTime;
    private Action<EidDay> _resultCatch;
    private static Action<EidDay> ju;
    private static CalendarSystem _refrence = null;
    public static CalendarSystem Instance
    {
        get
        {
            return _refrence;
        }
    }
    void Awake()
    {
        _refrence = this;
    }
    void OnDisable()
    {
        Destroy(this);
    }

    public void GetEidDay(Action<EidDay> result)
    {
        // lastTime 0 means no check has finished yet. Example: after a check at 100 s, any call
        // before 700 s returns CurrentDay without a request.
        if (Time.time - lastTime < EveryTime && lastTime != 0)
        {
            result(CurrentDay);
        }
        else
        {
            // TestMode always reports EidDay and does not set lastTime, so each call repeats this
            // branch.
            if (TestMode)
            {
                LastRefreshTime = DateTime.Now;
                LastRefreshLocalTime = DateTime.Now;
                CurrentDay = EidDay.EidDay;
                result(EidDay.EidDay);
            }
            else
            {
                if (MainManager.Instance.HasConnection())
                {
                    // Only one callback is held. A second request before the first answer replaces
                    // it, and both answers then go to the newer caller.
                    _resultCatch = result;
                    VelmeRel.WorldTime.GetTime(this.OnDone, OnError);
                }
                else
                {
                    // Being offline is cached as None, like a failed request, so no retry happens
                    // until EveryTime passes.
                    lastTime = Time.time;
                    CurrentDay = EidDay.None;
                    result(EidDay.None);
                }
            }
        }
    }

    private void OnError(string obj)
    {
        lastTime = Time.time;
        CurrentDay = EidDay.None;
        _resultCatch(EidDay.None);
    }

    private void OnDone(DateTime obj)
    {
        LastRefreshTime = obj;
        LastRefreshLocalTime = DateTime.Now;
        CurrentDay = Check(obj);
        lastTime = Time.time;
        _resultCatch(Check(obj));
    }

    /// <summary>
    /// Only the year of CharshanbeSooriDate is compared, and SizdebedarDate is checked within that
    /// same year. In that year, the CharshanbeSoori day returns CharshanbeSoori and later days of
    /// that month return EidDay. In SizdebedarDate's month, its day returns Sizdahbedar and earlier
    /// days return EidDay.
    /// </summary>
    public EidDay Check(DateTime obj)
    {
        if (obj.Year == CharshanbeSooriDate.Year)
        {
            if (obj.Month == CharshanbeSooriDate.Month)
            {
                if (obj.Day == CharshanbeSooriDate.Day)
                {
                    return EidDay.CharshanbeSoori;
                }
                else
                {
                    if (obj.Day > CharshanbeSooriDate.Day)
                    {
                        return EidDay.EidDay;
                    }
                }
            }
            else
            {
                if (obj.Month == SizdebedarDate.Month)
                {
                    if (obj.Day == SizdebedarDate.Day)
                    {
                        return EidDay.Sizdahbedar;
                    }
                    else
                    {
                        if (obj.Day < SizdebedarDate.Day)
                        {
                            return EidDay.EidDay;
                        }
                    }
                }
            }
        }
        // Reached in any year: any day of CharshanbeSooriDate's month, including days before it,
        // counts as EidDay.
        if (obj.Month == CharshanbeSooriDate.Month)
        {
            return EidDay.EidDay;
        }
        return EidDay.None;
    }
    private void Start()
    {
        Invoke("FirstCheck", 5f);
    }
    private void FirstCheck()
    {
        GetEidDay(o => { });
    }
}
