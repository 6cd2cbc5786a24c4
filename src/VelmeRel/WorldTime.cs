/*
 * Provides the current date from a web time service for the Asia/Tehran zone. It is a singleton
 * created on first use. GetTime goes online only when the last fetch is more than 15 minutes old.
 * Otherwise it adds the local time elapsed since that fetch to the stored result. Callers get the
 * date through callbacks, either at once or after the request's coroutine finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VelmeRel
{
    public class WorldTime : MonoBehaviour
    {
        private static WorldTime _instance;
        public static WorldTime Instance
        {
            get
            {
                // Created on demand, so GetTime works without a scene object. OnDestroy clears the
                // slot, so the next access builds a new one.
                if (_instance == null)
                {
                    var worldTimeObject = new GameObject("_WorldTime");
                    _instance = worldTimeObject.AddComponent<WorldTime>();

                }
                return _instance;
            }
        }

        void Awake()
        {
            _instance = this;
        }

        void OnDestroy()
        {
            _instance = null;
        }

        public static void GetTime(Action<DateTime> onDone, Action<string> onError = null)
        {
            Instance.FetchUctTime(onDone, onError);
        }

        private DateTime localFetchingTime;
        private DateTime lastFetchedTime;

        private void FetchUctTime(Action<DateTime> onDone, Action<string> onError = null)
        {
            // Before any fetch localFetchingTime is DateTime.MinValue, so the gap is huge and the
            // first call always goes online.
            var timeDelta = (DateTime.Now - localFetchingTime);
            if (timeDelta.TotalMinutes > 15)
            {
                StartCoroutine(_FetchUctTime(onDone, onError));
            }
            else
            {
                // The fetched value is a date at midnight, so ten minutes after a fetch the cached
                // result is that date at 00:10.
                var currentTime = lastFetchedTime + timeDelta;
                if (onDone != null)
                    onDone(currentTime);
            }
        }

        private int additionalDays;

        private IEnumerator _FetchUctTime(Action<DateTime> onDone, Action<string> onError)
        {
            DateTime fetchedTime = DateTime.MinValue;
            WWW www = new WWW("https://api.timezonedb.com/v2.1/get-time-zone?key=YOUR_TIMEZONEDB_API_KEY&format=json&by=zone&zone=Asia/Tehran");
            yield return www;
            string html = www.text;
            // No answer, or one without the formatted time, goes to onError.
            if (!string.IsNullOrEmpty(www.error) || html.IndexOf("formatted") == -1)
            {
                if (onError != null)
                    onError(www.error);
                yield break;
            }
            // The fixed offsets expect "formatted":"YYYY-MM-DD. IndexOf finds the f of the
            // 9-letter key, so +12 skips the key, quote, colon and quote to reach the year, +17
            // reaches the month and +20 the day.
            var year = html.Substring(html.IndexOf("formatted") + 12, 4);
            var month = html.Substring(html.IndexOf("formatted") + 17, 2);
            var day = html.Substring(html.IndexOf("formatted") + 20, 2);
            Debug.Log(year + month + day);
            // Only the date is kept, with the time of day at zero.
            fetchedTime = new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), Convert.ToInt32(day));
            lastFetchedTime = fetchedTime;
            // Resets the 15-minute window that FetchUctTime checks.
            localFetchingTime = DateTime.Now;

            // Debug builds shift the reported date by additionalDays, while the cached
            // lastFetchedTime stays unshifted.
            if (Debug.isDebugBuild)
            {
                TimeSpan u = new TimeSpan(additionalDays, 0, 0, 0);
                if (onDone != null)
                    onDone(fetchedTime + u);
            }
            else
            {
                if (onDone != null)
                    onDone(fetchedTime);
            }
        }
    }
}
