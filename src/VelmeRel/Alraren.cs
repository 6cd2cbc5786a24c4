/*
 * Keeps the game's subscription and registration state in a singleton that survives scene loads.
 * Its properties read and write ObscuredPrefs keys, and the registration flag setters raise
 * OnUserStateChanged. Static events report rewards, messages, subscription requests and a finished
 * intro. Status, subscribe, purchase and most cancellations go through the HamrahAval component
 * fetched in Start, while cancelling under another Market calls a web script with the stored
 * token. Rewards come from WorldTime dates: the days since the last reward, optionally capped by
 * maxReward, are passed to OnReward.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using VelmeRel;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VelmeRel
{
    public class Alraren : MonoBehaviour
    {

        private static Alraren _instance;
        public static Alraren Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// The most recent Awake takes the singleton slot. Static members that reach Instance need
        /// this object to exist.
        /// </summary>
        private void Awake()
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }

        public GameObject waitOverlay;
        public Markets Market;
        public bool IsFreeFor48Hours;
        private HamrahAval VassHAval;

        public static event Action<int> OnReward;

        public static event Action<bool> OnUserStateChanged;

        public static event Action<Messages> OnMessage;

        public static event Action OnSubscribtionRequest;

        public static event Action OnIntroDone;

        public static event Action<bool> ConfirmDone;

        /// <summary>
        /// Stored number that the status, subscribe and purchase calls pass to the HamrahAval
        /// component.
        /// </summary>
        public static string PhoneNumber
        {
            get
            {
                return ObscuredPrefs.GetString("AlrarenPhoneNumber");
            }
            set
            {
                ObscuredPrefs.SetString("AlrarenPhoneNumber", value);
            }
        }

        /// <summary>
        /// Tests only whether the key is present; it does not read the stored value.
        /// </summary>
        public static bool HasPhoneNumber
        {
            get
            {
                return ObscuredPrefs.HasKey("AlrarenPhoneNumber");
            }
        }

        public static bool IsRegisteredViaStore
        {
            get
            {
                return ObscuredPrefs.GetInt("AlrarenRegisteredViaStore") == 1;
            }
            set
            {
                ObscuredPrefs.SetInt("AlrarenRegisteredViaStore", value ? 1 : 0);
                // Setting either registration flag raises OnUserStateChanged with the new value.
                Instance.UserStateChanged(value);
            }
        }

        public static bool IsRegisteredInServer
        {
            get
            {
                return ObscuredPrefs.GetInt("AlrarenRegisteredInServer") == 1;
            }
            set
            {
                ObscuredPrefs.SetInt("AlrarenRegisteredInServer", value ? 1 : 0);
                Instance.UserStateChanged(value);
            }
        }

        public static bool HasSeenIntro
        {
            get
            {
                return ObscuredPrefs.GetInt("HasWatchedIntro") == 1;
            }
            set
            {
                ObscuredPrefs.SetInt("HasWatchedIntro", value ? 1 : 0);
            }
        }

        /// <summary>
        /// Day of the year on which the last reward was given, or -1 when no reward has been given
        /// yet.
        /// </summary>
        private static int LastRewardDay
        {
            get
            {
                return ObscuredPrefs.GetInt("AlrarenLastReward", -1);
            }
            set
            {
                ObscuredPrefs.SetInt("AlrarenLastReward", value);
            }
        }

        /// <summary>
        /// Token and phone saved by _RegisteredViaStore and later sent when cancelling through the
        /// web script.
        /// </summary>
        private static string SubscribtionToken
        {
            get
            {
                return ObscuredPrefs.GetString("AlrarenSubscriptionToken");
            }
            set
            {
                ObscuredPrefs.SetString("AlrarenSubscriptionToken", value);
            }
        }

        private static string SubscribtionPhoneNumber
        {
            get
            {
                return ObscuredPrefs.GetString("AlrarenSubscriptionPhoneNumber");
            }
            set
            {
                ObscuredPrefs.SetString("AlrarenSubscriptionPhoneNumber", value);
            }
        }

        /// <summary>
        /// True when either the store flag or the server flag is set.
        /// </summary>
        public static bool IsRegistered
        {
            get
            {
                return IsRegisteredViaStore || IsRegisteredInServer;
            }
        }

        public static void RegisteredViaStore(string token, string phoneNumber = "")
        {
            Instance._RegisteredViaStore(token, phoneNumber);
        }

        /// <summary>
        /// Asks the HamrahAval component for the stored number's status, mirrors the answer in
        /// IsRegisteredInServer, and passes it to done. On false, done runs before the flag is
        /// cleared, so a callback that reads IsRegisteredInServer still sees the old value.
        /// </summary>
        public void CheckInventory(Action<bool> done)
        {

            if (PhoneNumber != null)
            {
                VassHAval.GetStatus(PhoneNumber, isRegistered =>
                {

                    if (isRegistered == true)
                    {
                        IsRegisteredInServer = true;
                        done(true);
                        Debug.Log("regis" + isRegistered);
                    }
                    else
                    {
                        done(false);
                        IsRegisteredInServer = false;
                    }
                });
            }
        }

        /// <summary>
        /// Marks the store registration, keeps the token and phone for a later cancel, grants the
        /// time-based reward, and notifies an open IntroWindow.
        /// </summary>
        private void _RegisteredViaStore(string token, string phoneNumber = "")
        {
            IsRegisteredViaStore = true;
            SubscribtionToken = token;
            SubscribtionPhoneNumber = phoneNumber;
            GiveRewardConsideringTime();

            if (IntroWindow.Instance != null)
                IntroWindow.Instance.UserRegistered();
        }

        private void UserStateChanged(bool subscribed)
        {
            if (OnUserStateChanged != null)
                OnUserStateChanged(subscribed);
        }

        /// <summary>
        /// Holds a single pending callback, so a second GetUserState call before the first finishes
        /// replaces it.
        /// </summary>
        private Action<bool> OnUserStateFetched;
        /// <summary>
        /// Shows waitOverlay while the status is fetched. A registered user then triggers a time
        /// fetch whose handlers grant the daily reward and hide the overlay. An unregistered user
        /// has the overlay hidden at once.
        /// </summary>
        public static void GetUserState(Action<bool> OnUserStateFetched)
        {
            Instance.OnUserStateFetched = OnUserStateFetched;
            Instance.waitOverlay.SetActive(true);
            Instance.IsUserRegistered(Instance._DoneUser);
        }

        private void _DoneUser(bool isRegistered)
        {
            if (OnUserStateFetched != null)
                OnUserStateFetched(isRegistered);
            if (isRegistered)
            {
                WorldTime.GetTime(this._FetchTime_Done, _FetchTime_OnError);
            }
            else
            {
                waitOverlay.SetActive(false);
            }
        }

        public static void GiveRewardConsideringTime()
        {
            Instance._CheckTimeAndGiveReward();
        }

        /// <summary>
        /// Cap on the days rewarded at once, where -1 means no cap. _CheckTimeAndGiveReward sets it
        /// to 1 and nothing resets it, so later fetches through the GetUserState path are capped at
        /// one day too.
        /// </summary>
        private int maxReward = -1;
        private void _CheckTimeAndGiveReward()
        {
            maxReward = 1;
            // If the time fetch fails, _GiveRewardAnyway still grants one day, without updating
            // LastRewardDay.
            WorldTime.GetTime(this._FetchTime_Done, _GiveRewardAnyway);
        }

        private void _GiveRewardAnyway(string err)
        {
            GiveReward(1);
        }

        public static void GiveReward()
        {
            Instance.GiveReward(1);
        }

        /// <summary>
        /// With IsFreeFor48Hours set, the intro is needed until the user registers. Otherwise it is
        /// needed only until it has been seen once.
        /// </summary>
        public static bool DoesNeedToSeeIntro()
        {
            if (Instance.IsFreeFor48Hours)
                return !IsRegistered;

            return !HasSeenIntro;
        }

        private void GiveReward(int days)
        {
            if (OnReward != null)
                OnReward(days);
        }

        private void _FetchTime_Done(DateTime today)
        {
            _FetchTime_Done(today, maxReward);
        }

        /// <summary>
        /// Counts the days since the last reward by day of the year. Example: last reward on day
        /// 360 and today day 5, with a non-leap previous year, gives 5 - 360 + 365 = 10 days. When
        /// no reward has been given yet, the count is one day. A count of zero grants nothing and
        /// leaves LastRewardDay as it is.
        /// </summary>
        private void _FetchTime_Done(DateTime today, int maxReward = -1)
        {
            int deltaDays = 0;
            if (LastRewardDay == -1)
                //Give reward for first time
                deltaDays = 1;
            else
            {
                int delta = today.DayOfYear - LastRewardDay;
                // A last reward in the year before counts the days left in that year too.
                if (delta < 0)
                    delta += DateTime.IsLeapYear(today.Year - 1) ? 366 : 365;
                if (delta > 0)
                    deltaDays = delta;
            }

            if (deltaDays > 0)
            {
                // LastRewardDay moves only while a listener exists, so days without a subscriber
                // keep adding up for later.
                if (OnReward != null)
                {
                    LastRewardDay = today.DayOfYear;
                    // With maxReward 1, a 10-day gap grants 1 day. The other 9 are dropped,
                    // because LastRewardDay has already moved to today.
                    if (maxReward > 0)
                        deltaDays = Mathf.Min(maxReward, deltaDays);

                    OnReward(deltaDays);
                }
            }

            waitOverlay.SetActive(false);
        }

        /// <summary>
        /// On the GetUserState path, failing to get the time shows a message and grants no reward.
        /// </summary>
        private void _FetchTime_OnError(string obj)
        {
            ShowMessage(Messages.CannotConnectToServerToFetchTime);
            waitOverlay.SetActive(false);
        }

        public void SubscribeRequest()
        {
            if (OnSubscribtionRequest != null)
                OnSubscribtionRequest();
        }

        /// <summary>
        /// With Market set to HamrahAval, the component unsubscribes the stored number. Any other
        /// market uses the web request built below.
        /// </summary>
        public static void CancelSubscribtion(Action done, Action<string> error)
        {
            if (Instance.Market == Markets.HamrahAval)
            {
                Instance.VassHAval.UnSubscribe(PhoneNumber,done,error);
                print("Market is Hamrah Aval");
            }
            else
            {
                Instance._CancelSubscribtion(done, error);
                print("Market is Irancell");
            }
        }

        /// <summary>
        /// Builds the cancel URL from the base URL, the stored token and a phone number. It uses
        /// the phone saved at store registration, or else PhoneNumber with its first character
        /// replaced by 98, so a number starting with 0 becomes one starting with 98.
        /// </summary>
        private void _CancelSubscribtion(Action done, Action<string> error)
        {
            string urlFormat = string.Concat(GetUrl(), "irancell.php&token={0}&phone={1}");

            string phone = string.Empty;
            if (string.IsNullOrEmpty(SubscribtionPhoneNumber))
                phone = "98" + PhoneNumber.Substring(1);
            else
                phone = SubscribtionPhoneNumber;

            string url = string.Format(urlFormat, SubscribtionToken, phone);
            StartCoroutine(_CancelSubscribtion(url, done, error));
        }

        /// <summary>
        /// A network error goes to error. A reply that does not contain 404 counts as success: it
        /// clears the store flag, which raises OnUserStateChanged, reopens the intro in free-trial
        /// mode, and calls done.
        /// </summary>
        private IEnumerator _CancelSubscribtion(string url, Action done, Action<string> error)
        {
            using WWW www = new WWW(url);

            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                if (error != null)
                    error(www.error);
            }
            else
            {
                string code = www.text.ToLower();
                if (code.IndexOf("404") == -1)
                {
                    IsRegisteredViaStore = false;

                    if (Instance.IsFreeFor48Hours)
                        ShowIntro();

                    if (done != null)
                        done();
                }
                else if (error != null)
                    error(www.text);
            }
        }

        /// <summary>
        /// The answer comes from the HamrahAval component for the stored PhoneNumber.
        /// </summary>
        public void IsUserRegistered(Action<bool> OnDone)
        {
            Instance.VassHAval.GetStatus(PhoneNumber, OnDone);
        }

        /// <summary>
        /// Builds a status URL from the token and phone, the phone chosen the same way as when
        /// cancelling, and parses the lower-cased reply by hand.
        /// </summary>
        private IEnumerator _IsUserRegistered(Action<bool> OnDone)
        {
            string phone = string.Empty;
            if (string.IsNullOrEmpty(SubscribtionPhoneNumber))
                phone = "98" + PhoneNumber.Substring(1);
            else
                phone = SubscribtionPhoneNumber;

            string url = GetUrl() + "irancell.php?action=status&token=" + SubscribtionToken + "&phone=" + phone;
            WWW www = new WWW(url);
            yield return www;

            string code = www.text.ToLower();

            int index = code.IndexOf("subscribed");
            if (index != -1)
            {
                index = code.IndexOf("\"", index);
                if (index == -1)
                {
                    if (OnDone != null)
                        OnDone(false);
                    yield break;
                }
                index = code.IndexOf("\"", index + 1);
                if (index == -1)
                {
                    if (OnDone != null)
                        OnDone(false);
                    yield break;
                }

                // For a reply such as {"subscribed":"true"}, the first quote after the key closes
                // it and the second opens the value. The four characters after that second quote
                // are compared with "true". A missing key or quote reports false.
                string result = code.Substring(index + 1, 4);
                bool isSubscribed = false;
                if (result == "true")
                    isSubscribed = true;
                Debug.Log("Result=" + result);
                if (OnDone != null)
                    OnDone(isSubscribed);
            }
            else if (OnDone != null)
                OnDone(false);
        }

        public static void Subscribe(Action<bool> done, Action<string> error)
        {
            Instance.VassHAval.Subscribe(PhoneNumber, done, error);
        }

        public static void Purchase(int id, Action<bool> done, Action<string> error)
        {
            // The purchase number has its leading character replaced by 98.
            string number = "98" + PhoneNumber.Substring(1);
            Instance.VassHAval.Purchase(number,id,done,error);
        }

        [Multiline]
        public string[] introText;
        public string inviteText;

        public void Start()
        {
            // The HamrahAval component must sit on the same GameObject, and VassHAval stays unset
            // until Start has run.
            VassHAval = this.gameObject.GetComponent<HamrahAval>();
            
        }

        public string url;
        /// <summary>
        /// Makes sure the base URL ends with a slash before a script name is appended.
        /// </summary>
        private string GetUrl()
        {
            if (url.EndsWith("/"))
                return url;
            return url + "/";
        }

        /// <summary>
        /// Saves the entered number and then raises OnIntroDone.
        /// </summary>
        public static void PhoneNumberRegistered(string _phoneNumber)
        {
            PhoneNumber = _phoneNumber;
            if (OnIntroDone != null)
                OnIntroDone();
        }

        public static void IntroDone()
        {
            if (OnIntroDone != null)
            {
                OnIntroDone();
            }
        }

        /// <summary>
        /// Loads the GetPhone scene when no phone number is stored, or in free-trial mode also when
        /// the user is not registered. Otherwise it raises OnIntroDone straight away.
        /// </summary>
        public static void ShowIntro()
        {
            if (Instance.IsFreeFor48Hours)
            {
                if (!IsRegistered || !HasPhoneNumber)
                {
                    Application.LoadLevel("GetPhone");
                }
                else
                {
                    if (OnIntroDone != null)
                        OnIntroDone();
                }
            }
            else
            {
                if (!HasPhoneNumber)
                {
                    Application.LoadLevel("GetPhone");
                }
                else
                {
                    if (OnIntroDone != null)
                        OnIntroDone();
                }
            }
        }

        public void ShowMessage(Messages messages)
        {
            if (OnMessage != null)
                OnMessage(messages);
        }
    }

}
