/*
 * Holds game-wide settings and player progress, reached through a static Instance that Awake sets,
 * so other scripts must not use it before this object has awoken. Most properties are thin
 * wrappers that read and write PlayerData under string keys instead of keeping values in fields:
 * coins, graphics level, league results, tutorial and play time. Start applies the saved quality
 * level and subscribes to subscription, ad and league events. The handlers turn those events into
 * dialogs, scene loads, coin grants and server reports. League results flow from LeagueSystem into
 * stored flags and then out through OnEndLeague to listeners such as MenuScene.
 */
using System;
using System.Net;
using UnityEngine;
using RTLService;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using VelmeRel;
using SytaVel;
using SoldatroGames;

public class MainManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance; whichever MainManager runs Awake last holds it.
    /// </summary>
    private static MainManager _refrence = null;

    /// <summary>
    /// Main Manger Reference
    /// </summary>
    public static MainManager Instance
    {
        get
        {
            return _refrence;
        }
    }

    public PersianTime MyPersianTime;

    public AdadPlugin MyAdadPlugin;

    public MenuMusic MyMenuMusic;

    public NewspaperDescription MyNewsPaperFeed;

    public MapManager MyMapManager;

    public Text VersionTestText;

    public bool ShowDailyRewardEid;

    public CarMusicMode CarMusicModes;

    public int CurrentSkipQuest;


    private void Awake()
    {
        _refrence = this;

    }

    void OnDisable()
    {
        Destroy(this);
    }

    /// <summary>
    /// Check Internet CONnectionPropety
    /// </summary>
    /// <returns></returns>
    public bool HasConnection()
    {
        // Returns true only if a DNS lookup of a fixed host name succeeds; any exception,
        // including having no network, yields false. The lookup is synchronous, so it blocks the
        // calling thread until it resolves or fails.
        try
        {
            Dns.GetHostEntry("www.google.com");
            return true;
        }
        catch
        {
            return false;
        }
    }
    /// <summary>
    /// Serializable so the current match's car, environment prefab and map can be seen and set in
    /// the Inspector; Update reads Car from CurrentMacth every frame.
    /// </summary>
    [Serializable]
    public class MatchDetails
    {
        /// <summary>
        /// Current Car Match
        /// </summary>
        [Header("Match Car")]
        public DataBase.CarItem Car;

        /// <summary>
        /// Current Map Match Prefab
        /// </summary>
        [Header("Match Environment")]
        public GameObject EnvironmentPrefab;

        /// <summary>
        /// Map Data file
        /// </summary>
        public MapManager.Map CurrentMap;
    }

    public MatchDetails CurrentMacth;

    /// <summary>
    /// Check for Tutorial 
    /// </summary>
    public bool TutorialShowed
    {
        get
        {
            // Stored as 1 or 0; a missing key reads as 0, meaning not shown.
            return PlayerData.GetInt("TutorialShowed", 0) == 1;
        }
        set
        {
            PlayerData.SetInt("TutorialShowed", 1);
        }
    }

    /// <summary>
    /// If Play First Play Then Play Tutorial
    /// </summary>
    /// <returns></returns>
    public bool CanPlayTutorial()
    {
        // The tutorial never runs once marked shown. For app versions above 124 it runs only when
        // the play count statistic is exactly 1, e.g. true on the first play and false on the
        // second; for lower versions it runs only while the user level is 0.
        if (TutorialShowed) return false;

        if (int.Parse(Application.version) > 124)
        {
            if (StatisticsData.Instance.GetValue(StatisticsData.SDType.PlayCount) == 1)
            {
                return true;
            }
        }
        else
        {
            if (UserManager.Instance.MyUsers.Level == 0)
                return true;
        }

        return false;
    }


    public UnityEngine.UI.Text LogTest;
    // Use this for initialization
    void Start()
    {
        // Keeps the device screen from dimming or sleeping while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // GraphicState 0, 1 and 2 map to quality levels 6, 2 and 5; any other stored value leaves
        // the current level unchanged. With nothing saved, GraphicState defaults to 1, so a first
        // launch gets level 2.
        switch (GraphicState)
        {
            case 0:
                QualitySettings.SetQualityLevel(6);
                break;
            case 1:
                QualitySettings.SetQualityLevel(2);
                break;
            case 2:
                QualitySettings.SetQualityLevel(5);
                break;
            default:
                break;
        }

        // These static events route Alraren rewards, intro completion and subscription requests
        // into this object's handlers.
        Alraren.OnReward += Alraren_OnReward;
        Alraren.OnIntroDone += Alraren_OnIntroDone;
        Alraren.OnSubscribtionRequest += Alraren_OnSubscribtionRequest;


        // Replaces each asterisk in the label's designed text with Application.version, so the
        // label's template decides where the version appears.
        VersionTestText.text = VersionTestText.text.Replace("*", Application.version);
        


        InterestialAdManager.Instance.OnAdCompleted += Instance_OnAdCompleted;
        LeagueSystem.OnPlayerWinInLeague += LeagueSystem_OnPlayerWinInLeague;
    }

    /// <summary>
    /// Alraren BuyRequest
    /// </summary>
    private void Alraren_OnSubscribtionRequest()
    {
        // Starts a store purchase of the fixed subscription product; the outcome arrives later
        // through OnPurchase.
        InAppPurchases.Instance.Buy("taxido_daily_subscription", OnPurchase);
    }

    /// <summary>
    /// Store purchase result
    /// </summary>
    /// <param name="index"></param>
    /// <param name="successful"></param>
    /// <param name="desc"></param>
    private void OnPurchase(int index, bool successful, string desc)
    {
        Debug.Log("Click");

        // The loading overlay is hidden first so the result dialog is visible in both the success
        // and failure cases.
        SceneLoader.Instance.DeactiveBlackPage();
        // On success the time-based reward and the return to the menu wait until the player closes
        // the dialog, while the store registration below runs at once with the store's description
        // string.
        if (successful)
        {
            SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.CustomMessage, ".ﺪﯾﺪﺷ ﯽﯾﻭﺪﯿﺴﻛﺎﺗ ﺖﯿﻘﻓﻮﻣ ﺎﺑ ﺎﻤﺷ", string.Empty, (b) => 
                {
                    Debug.Log("in if main");
                    Alraren.GiveRewardConsideringTime();
                    SceneLoader.Instance.Load(Scenes.Menu);
                });

            Debug.Log("out if main");
            Alraren.RegisteredViaStore(desc, string.Empty);
        }
        else
        {
            // On failure the menu is loaded only after the player closes the message.
            SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.CustomMessage, ".ﺪﺸﻧ ﻡﺎﺠﻧﺍ ﺪﯾﺮﺧ ﺕﺎﯿﻠﻤﻋ", string.Empty, (b) =>
            {
                SceneLoader.Instance.Load(Scenes.Menu);
            });
        }
    }

    /// <summary>
    /// Alraren intro done go Menu
    /// </summary>
    private void Alraren_OnIntroDone()
    {
        SceneLoader.Instance.Load(Scenes.Menu);
    }

    /// <summary>
    /// Records league outcomes in stored flags: an Ended state saves the rank for the end page, and
    /// only rank 1 saves the win state and win flag. The event passes the stored values, so a rank
    /// other than 1 reports whatever win state was saved earlier; e.g. Ended with rank 3 sets
    /// LeagueEnded and ranking 3, then raises the previous win state and flag.
    /// </summary>
    private void LeagueSystem_OnPlayerWinInLeague(LeagueState State, int Rank)
    {
        Debug.Log("Win In League with rank :"+ Rank);
        if (State == LeagueState.Ended)
        {
            LeagueEnded = true;
            LeagueEndedRanking = Rank;
        }

        if (Rank == 1)
        {
            LeagueWinState = State;
            PlayerWinInLeague = true;
        }

        if (OnEndLeague != null)
            OnEndLeague(LeagueWinState, PlayerWinInLeague);
    }

    /// <summary>
    /// Raised by the league handler with the stored win state and win flag; MenuScene listens to
    /// show the end-of-league page.
    /// </summary>
    public event System.Action<LeagueState, bool> OnEndLeague;

    public LeagueState LeagueWinState
    {
        get
        {
            // Stored as an int; with no saved value 0 is cast to LeagueState.
            return (LeagueState) PlayerData.GetInt("LeagueWinState", 0);
        }
        set
        {
            PlayerData.SetInt("LeagueWinState", (int)value);
        }
    }

    public bool LeagueEnded
    {
        get
        {
            // Stored as 1 or 0; MenuScene clears it once the player closes the end-of-league page.
            if (PlayerData.GetInt("LeagueManagerLeagueEnded", 0) == 1)
                return true;

            return false;
        }
        set
        {
            if (value)
                PlayerData.SetInt("LeagueManagerLeagueEnded", 1);

            else
                PlayerData.SetInt("LeagueManagerLeagueEnded", 0);
        }
    }

    public int LeagueEndedRanking
    {
        get
        {
            return PlayerData.GetInt("LeagueEndedRanking", 0);
        }
        set
        {
            PlayerData.SetInt("LeagueEndedRanking", value);
        }
    }

    public bool PlayerWinInLeague
    {
        get
        {
            // Stored as 1 or 0; MenuScene clears it once the first-place reward page is closed.
            if(PlayerData.GetInt("LeagueManagerPlayerWinInLeague", 0) == 1)
                return true;

            return false;
        }
        set
        {
            if (value)
                PlayerData.SetInt("LeagueManagerPlayerWinInLeague", 1);

            else
                PlayerData.SetInt("LeagueManagerPlayerWinInLeague", 0);
        }
    }


    /// <summary>
    /// Minutes of total play at which the rate dialog is suggested, indexed by LastSuggestTime;
    /// once every entry has been used, no further suggestions occur.
    /// </summary>
    public int[] TimesToSuggestRate;
    /// <summary>
    /// Coins added when the Alraren reward dialog is closed; an Inspector value replaces this
    /// default.
    /// </summary>
    public int AlrarenRewardCoin = 28000;

    public void RefreshAdad()
    {
        // Turns banners off once ad removal is purchased, otherwise enables them and creates a
        // banner with a new listener; it must be called again after that purchase state changes,
        // as MenuScene does after an ad-removal gift.
        if (DataBase.Instance.AdsClear.Purchased)
        {
            MyAdadPlugin.DisableBannerAds();
        }
        else
        {
            MyAdadPlugin.EnableBannerAds();
            MyAdadPlugin.CreateBannerAds(new AdListener());
        }
    }

    private void Instance_OnAdCompleted(AdShowResult arg1, string arg2)
    {
        // Only a shown or installed ad is reported; failed and cancelled results do nothing. The
        // provider name picks code 0, 1 or 2 for the server, and an unknown name sends nothing.
        switch (arg1)
        {
            case AdShowResult.Failed:
                break;
            case AdShowResult.CancelledByUser:
                break;
            case AdShowResult.Showed:
            case AdShowResult.Installed:

                switch (arg2)
                {
                    case "tapsell":
                        UserManager.Instance.SetAdVideoToServer(0);
                        break;
                    case "dgad":
                        UserManager.Instance.SetAdVideoToServer(1);
                        break;
                    case "tapligh":
                        UserManager.Instance.SetAdVideoToServer(2);
                        break;
                    default:
                        break;
                }

                break;
            default:
                break;
        }
    }



    public void DisableBannerAds()
    {
    }


    public event System.Action<int> ChangeCoin;
    public int GraphicState
    {
        get
        {
            // Defaults to 1, which Start and ChangeQualitySetting turn into quality level 2.
            return PlayerData.GetInt("Graphic", 1);
        }

        set
        {
            PlayerData.SetInt("Graphic", value);
        }
    }
    public void ChangeQualitySetting(int n)
    {

        // Saved before applying, so Start restores the same level on the next launch; the mapping
        // below must stay the same as the one in Start.
        GraphicState = n;
        switch (GraphicState)
        {
            case 0:
                QualitySettings.SetQualityLevel(6);
                break;
            case 1:
                QualitySettings.SetQualityLevel(2);
                break;
            case 2:
                QualitySettings.SetQualityLevel(5);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Access to Users Coin
    /// </summary>
    public ObscuredInt Coin
    {
        get
        {
            // Reads default to 1000 coins when nothing is stored.
            return PlayerData.GetInt("Coin", 1000);
        }
        set
        {
            // On the Map scene a decrease, where the stored amount exceeds the new clamped amount,
            // shows the gameplay coin display. Listeners get the clamped value before it is
            // stored, and negatives are stored as 0, e.g. setting -50 stores 0.
            if (SceneLoader.Instance.AvailbeScene == Scenes.Map)
                if (PlayerData.GetInt("Coin", 1000) > Mathf.Max(0, value))
                    CoinSystem.Instance.ShowGamePlayCoin();

            if (ChangeCoin != null)
                ChangeCoin(Mathf.Max(0, value));

            PlayerData.SetInt("Coin", Mathf.Max(0, value));
        }
    }
    public void EarnCoin(int n)
    {
        // Goes through Coin so the clamping, ChangeCoin event and coin display rules apply, then
        // credits the same amount to quest progress.
        Coin += n;

        QuestManager.Instance.EarnedMoney(n);
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            DailyRewardSystem.Instance.Active(true);
        }

        // While a match car is set, LogTest shows its tire, oil, pile, brake pad and health
        // values, refreshed every frame.
        if (CurrentMacth.Car != null)
        {
            LogTest.text = "Tire : " + CurrentMacth.Car.TireValue + '\n' + "Oil:" + CurrentMacth.Car.OilValue + '\n' + "Pile:" + CurrentMacth.Car.PileValue + '\n' + "BreakePad :" + CurrentMacth.Car.BreakePadValue + '\n' + CurrentMacth.Car.Health;
        }
    }

    public bool HaveAds()
    {
        return true;

    }

    public void OpenRateWindow()
    {
    }

    /// <summary>
    /// Time.time at the last MeasureTime call; it starts at 0, so the first measurement counts from
    /// the start of play.
    /// </summary>
    float lastGameOverTime;

    public float TotalTimePlayed
    {
        get
        {

            // Adds the time since the last MeasureTime to the stored total without saving it; e.g.
            // stored 600, mark 100 and Time.time 160 give 660.
            float RecentTime = Time.time - lastGameOverTime;
            return PlayerData.GetFloat("TP", 0f) + RecentTime;
        }
        set
        {
            PlayerData.SetFloat("TP", value);
        }
    }

    public void MeasureTime()
    {
        // Saves the elapsed time into the total and moves the mark to now, so a second call right
        // after adds nearly nothing.
        Instance.TotalTimePlayed = PlayerData.GetFloat("TP", 0f) + (Time.time - lastGameOverTime);
        lastGameOverTime = Time.time;
    }

    public int LastSuggestTime
    {
        get
        {
            return PlayerData.GetInt("LastSuggestTime", 0);
        }
        set
        {
            PlayerData.SetInt("LastSuggestTime", value);
        }
    }
    public bool IsTimeToSuggestRate()
    {
        // Once LastSuggestTime passes the last threshold index the prompt is never due; this check
        // also keeps the array index in range.
        if (Instance.LastSuggestTime >= TimesToSuggestRate.Length)
            return false;

        // Thresholds are minutes and play time is seconds; e.g. thresholds {5, 20} with
        // LastSuggestTime 0 become due after 300 seconds of play.
        return (Instance.TotalTimePlayed >= Instance.TimesToSuggestRate[Instance.LastSuggestTime] * 60);
    }

    public void ShowRatePage()
    {
        // Reaches the dialog through MenuScene.Instance, so MenuScene must be loaded when this is
        // called.
        MenuScene.Instance.RateDialog.SetActive(true);
    }

    public UnityEngine.UI.Text LogText;

    public void ShowLog(string s)
    {
    }

    public void ShowLog2(string s)
    {
    }
    public void ClearLog()
    {
        LogText.text = string.Empty;
    }

    private void Alraren_OnReward(int obj)
    {
        // The coins are added only when the player closes the dialog, by adding AlrarenRewardCoin
        // through Coin so the usual coin rules apply.
        SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.CustomMessage, "ﺎﻤﺷ ﻪﻧﺍﺯﻭﺭ ﻩﺰﯾﺎﺟ" , "ﻪﻜﺳ " + AlrarenRewardCoin, (bool t) =>
          {
              Instance.Coin = Instance.Coin + AlrarenRewardCoin;
          });
    }

    public bool AlrarenWantToRegister = false;
}
