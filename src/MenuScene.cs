/*
 * Drives the main menu: it switches between the login, logo, first-page, car-select and map-select
 * panels and wires menu buttons to the subscription, phone and league systems. Awake publishes the
 * instance, Start subscribes to phone, server, gift and league events and asks for the
 * subscription state, and OnDisable removes the league, gift, server and user-state handlers.
 * ChangePanel is the central entry point: it resets the panel animators, shows the chosen panel
 * and, for the first page, runs the mission, league, rating and daily reward checks. Update maps
 * Escape to going back a panel or asking to exit, depending on CurrentPanel.
 */
using UnityEngine;
using System;
using System.Linq;
using RTLService;
using UnityEngine.UI;
using SoldatroGames;
using VelmeRel;
using SytaVel;

public class MenuScene : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance; MainManager.ShowRatePage reaches RateDialog through it.
    /// </summary>
    private static MenuScene _refrence = null;

    public static MenuScene Instance
    {
        get
        {
            return _refrence;
        }
    }

    public GameObject SignInAlraren;
    public GameObject SignOutKelid;

    public GameObject buyWindowAlraren;
    
    public GameObject PlzWitObj;

    public UnityEngine.Animator CamAnimator;

    public GameObject LoginPage, FirstPagePanel, SelectCarPanel, SelectMapPanel;
    public GameObject LogoPanel;
    public GameObject PhonePleaseWait;
    public GameObject AvailbeMissionObj;
    public GameObject RateButtonObj;
    public GameObject RateDialog;
    public GameObject PleaseWaitCancellObj;

    public SelectCarPanel SelectCarPanelScript;
    public Text AvailbeMissionObjText;


    /// <summary>
    /// Set by ChangePanel and read by Update to decide what Escape does.
    /// </summary>
    public UIPanel CurrentPanel = UIPanel.FirstPage;

    public Animator LoginPageAnimator, FirstPageAnimator, SelectCarAnimator, SelectMapAnimator, LogoPageAnimator;

    public Animator RateButtonAnimator;

    public LeagueRewardPageUi MyLeagueRewardPageUI;

    public LeagueEndPageUI MyLeagueEndPageUi;

    public GameObject MyGLeagueGameObject;

    public MapSelectPage MyMapSelectPage;

    public bool ShowUpdate;

    /// <summary>
    /// Dialed number with its first four digits removed, kept between MyPhone_OnDial and the
    /// delayed ConnectToUseManager call.
    /// </summary>
    public string nn;

    public SoldatroGames.Phone MyPhone;

    void Awake()
    {
        _refrence = this;

    }
    void OnDisable()
    {
        // Removes handlers added in Start and OnEnable so singleton and static events stop calling
        // into this menu once it is disabled.
        MainManager.Instance.OnEndLeague -= Instance_OnEndLeague;
        FetchGifts.OnCollected -= FetchGifts_OnCollected;
        UserManager.Instance.OnServerResponse -= Instance_OnServerResponse;
        LeagueSystem.OnInitialize -= LeagueSystem_OnInitialize;

        Destroy(this);

        VelmeRel.Alraren.OnUserStateChanged -= Alraren_OnUserStateChanged;
    }

    public void Alraren_OnSignInClick()
    {
        buyWindowAlraren.SetActive(true);
    }

    public void AlrarenPanel_Close()
    {
        buyWindowAlraren.SetActive(false);
    }

    /// <summary>
    /// Closes the offer window, then subscribes directly through Alraren for one specific Markets
    /// value and through a store purchase handled by OnPurchase for every other market.
    /// </summary>
    public void Alraren_Buy()
    {
        buyWindowAlraren.SetActive(false);

        if (Alraren.Instance.Market == Markets.HamrahAval)
        {
            Debug.Log("Buy from HamrahAval");
            Alraren.Subscribe((done) =>
            {
                // On success shows the confirmation and registers with empty strings, unlike the
                // store path, which passes the store's description.
                if (done)
                {

                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.CustomMessage, ".ﺪﯾﺪﺷ ﯽﯾﻭﺪﯿﺴﻛﺎﺗ ﺖﯿﻘﻓﻮﻣ ﺎﺑ ﺎﻤﺷ" , string.Empty, p => { });

                    Debug.Log("out if menu");

                    Alraren.RegisteredViaStore(string.Empty, string.Empty);
                }
            }, (err) =>
            {
                if (err != string.Empty || err != null)
                {
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.CustomMessage, ".ﺪﺸﻧ ﻡﺎﺠﻧﺍ ﺪﯾﺮﺧ ﺕﺎﯿﻠﻤﻋ" , string.Empty, null);
                }
            });
        }
        else
        {
            InAppPurchases.Instance.Buy("taxido_daily_subscription", OnPurchase);
        }
    }

    public void Alraren_OnSignOutClick()
    {
        PlzWitObj.SetActive(true);
        // The wait overlay stays up until cancellation answers. On success the buttons are updated
        // as if the user state changed to unregistered; on failure the error text is shown as the
        // dialog's second line.
        Alraren.CancelSubscribtion(() =>
        {
            Alraren_OnUserStateChanged(false);
            PlzWitObj.SetActive(false);
            SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.CustomMessage, ".ﺪﺷ ﻮﻐﻟ ﺎﻤﺷ ﺖﯾﻮﻀﻋ ﺖﯿﻘﻓﻮﻣ ﺎﺑ", string.Empty, null);
        },
            (string error) =>
        {
            PlzWitObj.SetActive(false);
            SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.CustomMessage, ".ﺪﻣﺁ ﺶﯿﭘ ﯽﻠﻜﺸﻣ ﻮﻐﻟ ﻡﺎﮕﻨﻫ ﺭﺩ" , error, null);
        });
    }

    /// <summary>
    /// Unlike MainManager.OnPurchase this keeps the menu open and has no overlay to hide; the
    /// time-based reward waits for the dialog to close, while registration happens immediately.
    /// </summary>
    private void OnPurchase(int index, bool successful, string desc)
    {
        if (successful)
        {
            SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.CustomMessage, ".ﺪﯾﺪﺷ ﯽﯾﻭﺪﯿﺴﻛﺎﺗ ﺖﯿﻘﻓﻮﻣ ﺎﺑ ﺎﻤﺷ" , string.Empty, p => 
            {
                Alraren.GiveRewardConsideringTime();
            });

            Alraren.RegisteredViaStore(desc, string.Empty);

        }
        else
        {
            SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.CustomMessage, ".ﺪﺸﻧ ﻡﺎﺠﻧﺍ ﺪﯾﺮﺧ ﺕﺎﯿﻠﻤﻋ" , string.Empty, null);

        }

    }

    /// <summary>
    /// Keeps exactly one of the sign-in and sign-out buttons visible and tells ExtraRewards whether
    /// the user is a member.
    /// </summary>
    private void Alraren_OnUserStateChanged(bool obj)
    {
        Debug.Log("on user state");
        Debug.Log("is" + Alraren.IsRegistered);

        SignInAlraren.SetActive(!obj);
        SignOutKelid.SetActive(obj);

        if (obj)
        {
            ExtraRewards.Instance.AlrarenOzve();
        }
        else
        {
            ExtraRewards.Instance.AlrarenOzvNist();
        }
    }

    void Start()
    {
        // Two separate queries update the buttons: GetUserState calls OnInventoryDone, which only
        // toggles them, while CheckInventory calls the full state handler that also updates
        // ExtraRewards.
        Alraren.GetUserState(OnInventoryDone);
        
        MyPhone.OnDial += MyPhone_OnDial;
        UserManager.Instance.OnServerResponse += Instance_OnServerResponse;

        FetchGifts.OnCollected += FetchGifts_OnCollected;

        LeagueSystem.OnInitialize += LeagueSystem_OnInitialize;
        MainManager.Instance.OnEndLeague += Instance_OnEndLeague;
        SetDefualtTextures();



        Alraren.Instance.CheckInventory(Alraren_OnUserStateChanged);


    }

    private void OnInventoryDone(bool IsRegistered)
    {
        Debug.Log("onInventory");
        SignOutKelid.SetActive(IsRegistered);
        SignInAlraren.SetActive(!IsRegistered);
    }

    private void GoDebug()
    {
        SceneLoader.Instance.Load(Scenes.DebuggerScene);
    }

    public Material MainMaterial;

    public void SetDefualtTextures()
    {
        // Loads from a Resources folder; when the asset is missing the material keeps its current
        // texture.
        Texture tex = Resources.Load("Textures/MapTexture1") as Texture;

        if (tex != null)
            MainMaterial.mainTexture = tex;
    }


    private void Instance_OnEndLeague(LeagueState state, bool playerWinInLeague)
    {
        ShowEndLeague(state);
    }

    private void LeagueSystem_OnInitialize()
    {

    }

    private void FetchGifts_OnCollected(int categoryIndex, int item)
    {
        Debug.Log(categoryIndex + " " + item);
        // Negative categories are special: -1 adds the item value as coins, e.g. (-1, 500) adds
        // 500, and -2 removes ads and refreshes banners. Codes 11 to 16 unlock a fixed driver, car
        // or item and ignore the item value; any other code does nothing.
        switch (categoryIndex)
        {
            case -1: //Coin Normal
                MainManager.Instance.Coin += item;
                break;
            case -2: //Remove Ads
                DataBase.Instance.AdsClear.Purchased = true;
                MainManager.Instance.RefreshAdad();
                Debug.Log("Phone Soldatro Game - Remove Ads");
                break;
            case 11:
                // Requires the Drivers list to have at least four entries.
                DataBase.Instance.Drivers[3].Purchased = true;
                break;
            case 12: // Camaro
                PlayerInformation.Instance.AddCar(CarType.PersonalChevroletCamaro);
                Debug.Log("Phone Soldatro Game - Camaro");
                break;
            case 13: // Out Driver
                DataBase.Instance.GetOutDriver.Purchased = true;
                break;
            case 14: // Hand Brake
                DataBase.Instance.HandBrake.Purchased = true;
                break;
            case 15: // Plus Passenger
                DataBase.Instance.PlusPassenger.Purchased = true;
                break;
            case 16: // Complete Item
                // Category 16 grants the three items of categories 13, 14 and 15 together.
                DataBase.Instance.GetOutDriver.Purchased = true;
                DataBase.Instance.HandBrake.Purchased = true;
                DataBase.Instance.PlusPassenger.Purchased = true;
                break;
            default:
                break;
        }
    }

    private void Instance_OnServerResponse(int obj)
    {
        Debug.Log(obj);
        // Server codes are shown only while the phone wait overlay is visible, so a response that
        // arrives after the player cancelled is ignored. Codes 0 to 7 each open one dialog; other
        // codes show nothing.
        if (PhonePleaseWait.activeSelf)
        {
            PhonePleaseWait.SetActive(false);
            switch (obj)
            {
                case 0:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.ServerNumberNotFind);
                    break;
                case 1:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.ServerSuccesfull);
                    break;
                case 2:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.ServerFriendFullFriend);
                    break;
                case 3:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.ServerMineFully);
                    break;
                case 4:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.ServerThisNumberUsed);
                    break;
                case 5:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.ServerNoResponse);
                    break;
                case 6:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.ServerYourNumberInput);
                    break;
                case 7:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.ServerNoAvailbeNumber);
                    break;
                default:
                    break;
            }
        }
    }

    private void MyPhone_OnDial(string obj)
    {
        // Only 11-character numbers starting with 0934 are accepted; e.g. 09341234567 stores
        // 1234567. The request is sent 0.3 seconds later through Invoke by method name, so
        // renaming ConnectToUseManager would silently stop it.
        if (obj.StartsWith("0934") && obj.Length == 11)
        {
            PhonePleaseWait.SetActive(true);
            PleaseWaitCancellObj.SetActive(true);
            Debug.Log(obj);
            nn = obj.Substring(4);
            Invoke("ConnectToUseManager",0.3f);
        }
    }

    public void OnPleaseWaitCancellClick()
    {
        // Hides the overlay only when it is showing; after this, a late server response is ignored
        // by Instance_OnServerResponse.
        if (PhonePleaseWait.activeSelf)
        {
            PhonePleaseWait.SetActive(false);
            PleaseWaitCancellObj.SetActive(false);
        }
    }

    public void AvailbeMision()
    {
    }

    private void ConnectToUseManager()
    {
        // Parses the seven stored digits as an int, so leading zeros are dropped, e.g. 0012345 is
        // sent as 12345.
        UserManager.Instance.FriendRequest(int.Parse(nn));
    }
    public void OnEnable()
    {
        Debug.Log("enabled");

        // With no stored user name the player goes to login; otherwise arriving from MainScene
        // shows the logo page, and any other previous scene shows the first page.
        if (string.IsNullOrEmpty(UserManager.Instance.MyUsers.Name))
        {
            Debug.Log(1);
            ChangePanel(UIPanel.LoginPage);
        }
        else
            if (SceneLoader.Instance.LastScene == Scenes.MainScene)
            {
                Debug.Log(2);
                ChangePanel(UIPanel.LogoPage);
            }
            else
            {
                Debug.Log(3);
                ChangePanel(UIPanel.FirstPage);
            }

        // Subscribed on every enable and removed in OnDisable, so each enable and disable pair
        // leaves no extra subscription.
        Alraren.OnUserStateChanged += Alraren_OnUserStateChanged;

    }

    public void ChangePanel(UIPanel r)
    {
        CurrentPanel = r;

        // All four animated panels are set to hide before the requested one is shown; the map
        // panel has no animator and is only activated.
        LoginPageAnimator.SetBool("Show", false);
        LogoPageAnimator.SetBool("Show", false);
        FirstPageAnimator.SetBool("Show", false);
        SelectCarAnimator.SetBool("Show", false);
        switch (r)
        {

            case UIPanel.LoginPage:
                LoginPage.SetActive(true);
                LoginPageAnimator.SetBool("Show", true);
                break;
            case UIPanel.LogoPage:
                LogoPanel.SetActive(true);
                // CamAnimator State is 0 for the logo page, 1 for the first page and 2 for car
                // select.
                CamAnimator.SetInteger("State", 0);
                LogoPageAnimator.SetBool("Show", true);
                break;
            case UIPanel.FirstPage:
                CamAnimator.SetInteger("State", 1);
                FirstPageAnimator.SetBool("Show", true);

                // The mission banner shows only when title data has arrived and its misionAvailbe
                // value is exactly 1, with its label taken from misionAvailbeUpdateName and
                // converted through RTL; every other case hides it.
                if (UserManager.Instance.GetTitleDataUpdated)
                {
                    if (!string.IsNullOrEmpty(UserManager.Instance.GetTitleDataResponseData.Data["misionAvailbe"]))
                    {
                        if (UserManager.Instance.GetTitleDataResponseData.Data["misionAvailbe"] == "1")
                        {
                            AvailbeMissionObj.SetActive(true);
                            AvailbeMissionObjText.text = RTL.GetText(UserManager.Instance.GetTitleDataResponseData.Data["misionAvailbeUpdateName"], RTL.NumberFormat.ANSI, false, 0);
                        }
                        else
                        {
                            AvailbeMissionObj.SetActive(false);

                        }
                    }
                    else
                    {
                        AvailbeMissionObj.SetActive(false);

                    }
                }
                else
                {
                    AvailbeMissionObj.SetActive(false);

                }

                // Fresh title data is requested after the check above, so the banner reflects data
                // from an earlier request.
                if (UserManager.CurrentLoginState == LoginState.Online)
                {
                    UserManager.Instance.GetServerTitleData();
                }

                // A stored league end reopens the end page every time the first page shows, until
                // the player closes it and ShowEndLeague clears the flag.
                if(MainManager.Instance.LeagueEnded)
                {
                    ShowEndLeague(MainManager.Instance.LeagueWinState);
                }

                MyGLeagueGameObject.SetActive(UserManager.Instance.LeagueSystemInit);
                // The rate button is animated when the player never rated, shown without animation
                // when rated only on an earlier version, and hidden once rated on the current
                // version.
                if (!PlayerInformation.Instance.IsRated && !PlayerInformation.Instance.IsRatedOnCurrentVersion)
                {
                    RateButtonObj.SetActive(true);
                    RateButtonAnimator.enabled = true;
                }
                else
                {
                    if (!PlayerInformation.Instance.IsRatedOnCurrentVersion)
                    {
                        RateButtonObj.SetActive(true);
                        RateButtonAnimator.enabled = false;
                    }
                    else
                    {
                        RateButtonObj.SetActive(false);

                    }
                }
                // Both prompts are delayed through Invoke by method name: the rate page after 1.75
                // seconds, and the daily reward check after 2 seconds only when the feature is on
                // and MainManager.ShowDailyRewardEid is set.
                if (MainManager.Instance.IsTimeToSuggestRate())
                {
                    Invoke("ShowRatePageInvoke", 1.75f);
                }
                if (FeaturesSystem.Instance.GetCurrentFeatures().DailyReward && MainManager.Instance.ShowDailyRewardEid)
                {
                    Invoke("CheckForNewDailyReward", 2f);
                }
                break;
            case UIPanel.SelectCar:
                // Restores the last selected car before the panel animates in.
                SelectCarPanelScript._SelectedCarNumeber = PlayerInformation.Instance.LastCarSelected;
                CamAnimator.SetInteger("State", 2);
                SelectCarAnimator.SetBool("Show", true);
                break;
            case UIPanel.SelectMap:
                SelectMapPanel.SetActive(true);
                break;
            default:
                break;
        }
        // Runs after every panel change, whichever panel was chosen.
        RefreshCarSelect();
    }

    public void ShowEndLeague(LeagueState state)
    {
        Debug.Log("Show End League Func Start");
        // Passes the stored rank; when the end page closes, the league-ended flag is cleared, and
        // only rank 1 continues to the reward page, whose closing clears the win flag.
        MyLeagueEndPageUi.Active(state, MainManager.Instance.LeagueEndedRanking, (myRank) =>
            {
                MainManager.Instance.LeagueEnded = false;
                if (myRank == 1)
                {
                    MyLeagueRewardPageUI.Active(state, () =>
                    {
                        MainManager.Instance.PlayerWinInLeague = false;
                    });
                }
            });
    }

    public void ShowRatePageInvoke()
    {
        MainManager.Instance.ShowRatePage();
        // Advancing the index moves IsTimeToSuggestRate on to the next threshold, so each
        // threshold prompts once.
        MainManager.Instance.LastSuggestTime++;
    }

    public void CheckForNewDailyReward()
    {
        DailyRewardSystem.Instance.CheckForFirstShow();
    }
    public void RefreshCarSelect()
    {
        SelectCarPanelScript.RefreshDetailCar();
    }
    /// <summary>
    /// Activates the first-page or car-select panel object for the given panel; the other panels
    /// need nothing here.
    /// </summary>
    public void ActiveChunk(UIPanel u)
    {
        switch (u)
        {
            case UIPanel.LoginPage:
                break;
            case UIPanel.LogoPage:
                break;
            case UIPanel.FirstPage:
                FirstPagePanel.SetActive(true);
                break;
            case UIPanel.SelectCar:
                SelectCarPanel.SetActive(true);
                break;
            case UIPanel.SelectMap:
                break;
            default:
                break;
        }
    }

    public void OnAvialbleMissionClick()
    {
        SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.AvialbeMissionUpdatGame);
    }

    void Update()
    {
        // Escape asks to exit from the logo and first pages, returns from car select to the first
        // page, and does nothing on login or map select.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            switch (CurrentPanel)
            {
                case UIPanel.LoginPage:
                    break;
                case UIPanel.LogoPage:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.Exit);
                    break;
                case UIPanel.FirstPage:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.Exit);
                    break;
                case UIPanel.SelectCar:
                    ChangePanel(UIPanel.FirstPage);
                    break;
                case UIPanel.SelectMap:
                    break;
                default:
                    break;
            }
        }

    }
}
