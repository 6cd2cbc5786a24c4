/*
 * Runs one driving match as a scene singleton: Awake spawns a car prefab chosen by the match's car
 * health state, places it in the current lane and connects the HUD, swipe, environment, car and
 * league events to handlers that forward input to the car or driver controller. The
 * CurrentGameState setter applies each state's side effects once per assignment (time scale,
 * camera speed, car audio, coin board, siren visual), while Update pushes matching HUD states
 * every frame. Section enter and exit events keep CurrentSection and CurrentSectionType, which the
 * traffic-abuse and get-out checks read. The end of a ride runs as a chain:
 * CheckEasterEggGiftAvailbe, then GoGameOverStaff, then EndQuestDonePanel or GoGameOverStaff2,
 * where each step either parks in a state that waits for a page or moves on toward GameOver.
 */
using System;
using System.Collections.Generic;

using SytaVel;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class CoreManager : MonoBehaviour
{
    
    #region SingleTone

    /// <summary>
    /// Set only in Awake, so Instance returns null until this component's Awake has run.
    /// </summary>
    private static CoreManager _refrence = null;

    public static CoreManager Instance
    {
        get { return _refrence; }
    }
   

    /// <summary>
    /// Removes the league handler added at the end of Awake, then destroys this component, so a
    /// disabled CoreManager is gone rather than merely inactive.
    /// </summary>
    void OnDisable()
    {
        LeagueRewards.Instance.OnAddValue -= Instance_OnAddValue;
        Destroy(this);
    }

    #endregion

    #region GamePlayValues

    #endregion
    
    #region GameState
    
    /// <summary>
    /// Built by GetEasterGift. Only the field that matches Type is filled: Value for Coin,
    /// RepairConsumables for RepairConsmer, DecorationGifted for Decoration. Nothing leaves every
    /// field at its default.
    /// </summary>
    [Serializable]
    public class EasterGift
    {
        public GiftBase Type;
        public int Value;
        public DataBase.DecorationsType DecorationGifted;
        public Consumables RepairConsumables;
    }

    /// <summary>
    /// Set by the section-enter handler and reset to None on exit. None therefore means the car is
    /// between sections, and CanGetOutDriver refuses an exit there.
    /// </summary>
    [HideInInspector] public SectionType CurrentSectionType = SectionType.None;
    
    public enum GiftBase
    {
       Coin,
       RepairConsmer,
       Decoration,
       Nothing,
    }

    private GameState _currentGameState;
    public GameState CurrentGameState
    {
        get
        {
            return _currentGameState;
        }

        // Every assignment reruns the switch, even when the value is unchanged. Assigning GameOver
        // twice plays MyAudioSource and calls QuestManager.GameFinished twice.
        set
        {
            _currentGameState = value;
            MainManager.Instance.ShowLog("Current Setting");
            switch (_currentGameState)
            {
                // Restores normal time and camera speed, unmutes the car and hides the coin board.
                // TryAgain returns here after Repechage.
                case GameState.Play:   
                    MainManager.Instance.ShowLog("Before MyAudioSource");
                   
                    MainManager.Instance.ShowLog("after MyAudioSource");
                    Time.timeScale = 1;
                    MainManager.Instance.ShowLog("timeScale");
                    MyCameraSystem.ChangeSpeed(1);
           
                    MainManager.Instance.ShowLog("MyCameraSystem");
                    CarAudioSystem.Instance.UnMute();
                    MainManager.Instance.ShowLog("CarAudioSystem");
                    SettingsInformation.Instance.NotEffective();
                    MainManager.Instance.ShowLog("NotEffective");
                    CoinSystem.Instance.SetStateCoinBoard(false);
                    MainManager.Instance.ShowLog("SetStateCoinBoard");

                    break;
                // Time is frozen, but Update still runs at timeScale 0, so its Pause branch keeps
                // showing the pause HUD.
                case GameState.Pause:
                    Time.timeScale = 0;
                    MyCameraSystem.ChangeSpeed(4);
           
                    CarAudioSystem.Instance.Mute();
                    SettingsInformation.Instance.SetEffective();
                    CoinSystem.Instance.SetStateCoinBoard(true);
                    break;
                // Frozen like Pause but with camera speed 1. Update has no HUD changes for this
                // state, so the HUD stays as it was when the prompt opened.
                case GameState.PurchaseQuestion:
                    Time.timeScale = 0;
                    MyCameraSystem.ChangeSpeed(1);
                    CarAudioSystem.Instance.Mute();
 
                    SettingsInformation.Instance.NotEffective();
                    CoinSystem.Instance.SetStateCoinBoard(true);
                    break;
                // Time keeps running here, unlike Pause, while the car is muted and the siren
                // visual is hidden.
                case GameState.Repechage:
                    Time.timeScale = 1;
                    MyCameraSystem.ChangeSpeed(1);
                  
                    CarAudioSystem.Instance.Mute();
                    SettingsInformation.Instance.NotEffective();
                    CoinSystem.Instance.SetStateCoinBoard(true);
                    DeactiveVisualPolice();
                    break;
                // The radio is stopped before MyAudioSource plays. Quest completion and the time
                // measurement are recorded here, so every route into GameOver triggers them.
                case GameState.GameOver:
                    MyRadioPlayer.StopRadio();
                    MyAudioSource.Play();
                    QuestManager.Instance.GameFinished();
                    MainManager.Instance.MeasureTime();
                
                    Time.timeScale = 1;
                    MyCameraSystem.ChangeSpeed(1);
 
                    CarAudioSystem.Instance.Mute();
                    SettingsInformation.Instance.RadioOff();
                    SettingsInformation.Instance.NotEffective();
                    CoinSystem.Instance.SetStateCoinBoard(true);
                    DeactiveVisualPolice();
                    break;
                // Only raises the HUD flag and restores time. Camera speed and car audio stay as
                // the previous state left them.
                case GameState.Telegram:
                    MySystemHUD.TelegramActive = true;
                    Time.timeScale = 1;
                    CoinSystem.Instance.SetStateCoinBoard(false);
                    DeactiveVisualPolice();
                    break;
                case GameState.Quest:
                    Time.timeScale = 1;
                    MySystemHUD.QuestDonePanelActive = true;
                    CoinSystem.Instance.SetStateCoinBoard(true);
                    DeactiveVisualPolice();
                    break;
                // Only the time scale is touched. GoGameOverStaff2 opens the matching page, and
                // that page's callback later sets GameOver.
                case GameState.EndOfLeague:
                    Time.timeScale = 1;
                    break;
                case GameState.RankingTable:
                    Time.timeScale = 1;
                    break;
                case GameState.EasterEgg:
                    Time.timeScale = 1;
                    CoinSystem.Instance.SetStateCoinBoard(true);
                    DeactiveVisualPolice();
                    break;
            }
            
        }
    }

    #endregion

    #region Somethings
    
    /// <summary>
    /// Null outside any section. Its Abused flag limits traffic tickets to one per section.
    /// </summary>
    public EnvironmentAdmin.Section CurrentSection;
    [FoldoutGroup("Environment")] public EnvironmentManager MyEnvironmentManager;
    [FoldoutGroup("Environment")] public EnvironmentAdmin MyEnvironmentAdmin;
    /// <summary>
    /// The inspector value is replaced in Awake by the spawned car, so every handler works on the
    /// spawned instance.
    /// </summary>
    [FoldoutGroup("Car")] public CarControler MyCarController;
    [FoldoutGroup("GamePlayHUD")] public Mirror MyMirrorHUD;
    [FoldoutGroup("GamePlayHUD")] public GamePlayHUD MyGamePlayHUD;
    [FoldoutGroup("GamePlayHUD")] public SystemHUD MySystemHUD;
    [FoldoutGroup("GamePlayHUD")] public SwipeSystem MySwipeSystem;
    [FoldoutGroup("GamePlayHUD")] public CameraSystem MyCameraSystem;
    [FoldoutGroup("GamePlayHUD")] public EOMaker MyEOMaker;
    [FoldoutGroup("GamePlayHUD")] public AlarmSystem MyAlarmSystem;
    [FoldoutGroup("GamePlayHUD")] public HUDSectionPreview MySectionsPreview;
    [FoldoutGroup("GamePlayHUD")] public Collider MyCollider;
    [FoldoutGroup("GamePlayHUD")] public TireTrail MyTireTrail;
    [FoldoutGroup("GamePlayHUD")] public PurchaseQuestionGamePlayUi MyPQUI;
    [FoldoutGroup("GamePlayHUD")] public GameObject DriverCamera;

    [FoldoutGroup("Driver")] public DriverController MyDriverController;

    [FoldoutGroup("GamePlayHUD")] public PassengerExitPlan MyPassengerExitPlan;
    [FoldoutGroup("GamePlayHUD")] public NotficationGamePlay MyNotfication;
    [FoldoutGroup("GamePlayHUD")] public RadioPlayer MyRadioPlayer;
    [FoldoutGroup("GamePlayHUD")] public ShowInformationThings MyShowEOI;
    [FoldoutGroup("GamePlayHUD")] public AudioSource MyAudioSource;
    [FoldoutGroup("GamePlayHUD")] public TutorialClass MyTutorialClass;
    [FoldoutGroup("GamePlayHUD")] public Material MainMaterial;
    [FoldoutGroup("GamePlayHUD")] public Texture MainTexture;
    
    /// <summary>
    /// While this list has entries, CanMakeAmbulance and CanMakeCrossRoad both return false.
    /// </summary>
    public List<Passenger> PassengerWaitingForAlertExitList;

    /// <summary>
    /// Latch that lets StartMovingCar start the radio only once for the life of this component.
    /// </summary>
    private bool _startingMoving = false;

    public Chunk LastChunk;

    #endregion
    /// <summary>
    /// Rewritten in Update only while in Play.
    /// </summary>
    public Text SpeedBoard;

    #region Environment

    GameObject EnvironmentPrefab;
    /// <summary>
    /// Chosen in Awake from the car's health state before the car is instantiated.
    /// </summary>
    GameObject CarPrefab;

    #endregion

    /// <summary>
    /// Copied from MainManager.CurrentMacth at the start of Awake. The car prefab choice and the
    /// car details depend on it.
    /// </summary>
    public MainManager.MatchDetails MatchDetails;

    /// <summary>
    /// These four league fields are filled by the callback in Start. StartBaseLeagueScore then
    /// serves as the running total that Instance_OnAddValue shows and advances.
    /// </summary>
    public LeagueRewards.LeagueMatch LeagueAlertLeagueMatch;
    public LeagueAlertsState CurrentLeagueAlertState;
    public LeagueRewards.LeagueType CurrentLeagueType;
    public int StartBaseLeagueScore;

    public Mooii MyMoooi;

    /// <summary>
    /// Returns false when any listed section still has Type None, when an ambulance is active, or
    /// when an active police car is Detecting. With an empty Sections list and neither of the other
    /// two, it returns true.
    /// </summary>
    public bool CanPassengerAlertToExit()
    {
        for (int i = 0; i < MyEnvironmentAdmin.Sections.Count; i++)
        {
            if (MyEnvironmentAdmin.Sections[i].Type == SectionType.None)
            {
                return false;
            }
        }

        if (MyEnvironmentAdmin.AmblanceActive)
        {
            return false;
        }

        if (MyEnvironmentAdmin.PoliceActivated && MyEnvironmentAdmin.PoliceActiveObjectClass.CurrentPoliceCar == PoliceCarState.Detecting)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// True only when no passenger is queued for an exit alert and the car has no passenger wanting
    /// to exit. CanMakeCrossRoad below uses the same two conditions.
    /// </summary>
    public bool CanMakeAmbulance()
    {
        if (PassengerWaitingForAlertExitList.Count > 0)
        {
            return false;
        }

        if (MyCarController.WantExitPassengers.Count > 0)
        {
            return false;
        }

        return true;
    }

    public bool CanMakeCrossRoad()
    {
        if (PassengerWaitingForAlertExitList.Count > 0)
        {
            return false;
        }

        if (MyCarController.WantExitPassengers.Count > 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Instance is assigned first so anything started from here that reads CoreManager.Instance
    /// finds this object. MatchDetails must be set before the health switch reads it.
    /// </summary>
    void Awake()
    {
        _refrence = this;
        MatchDetails = MainManager.Instance.CurrentMacth;


        MyEnvironmentAdmin.IwANTalarm += MyEnvironmentAdmin_IwANTalarm;

        MyEnvironmentAdmin.OnEnterSectonsEvent += MyEnvironmentAdmin_OnEnterSectonsEvent;
        MyEnvironmentAdmin.OnExitSectionsEvent += MyEnvironmentAdmin_OnExitSectionsEvent;
        
        CarPrefab = null;
        // Only these three health states select a prefab. CarPrefab is nulled first so the choice
        // comes from this switch alone.
        switch (MatchDetails.Car.CarHealthState)
        {
            case HealthState.Normal:
                CarPrefab = NecessaryInfo.Instance.CarControlerHealthFull;
                break;
            case HealthState.HalfRuined:
                CarPrefab = NecessaryInfo.Instance.CarControlerHalfHealth;
                break;
            case HealthState.Ruined:
                CarPrefab = NecessaryInfo.Instance.CarControlerRuined;
                break;
        }
        // The spawned car replaces the inspector reference, and everything below configures or
        // subscribes to the spawned instance.
        MyCarController = Instantiate(CarPrefab).GetComponent<CarControler>();
     
        MyCarController.SetCarDetails(MatchDetails.Car.GetUsablePrefab());
        // The start position takes x from the current lane's X, y 0 and z -30.
        MyCarController.CarTransform.position = new Vector3(
            MyEnvironmentManager.MyLineManager.MyLine[MyEnvironmentManager.MyLineManager.CurrentLine].X, 0, -30);
        MyCarController.MyLineController = MyEnvironmentManager.MyLineManager;
        
        
        MyCarController.PlayerChangePosZEvent += MyCarController_PlayerChangePosZEvent;

        MyCarController.OnWantToDisembarkEvent += MyCarController_OnWantToDisembarkEvent;
        MyCarController.OnAbuseProbabiltityEvent += MyCarController_OnAbuseProbabiltityEvent;

        // Published through NecessaryInfo so other code can reach the car once this Awake has run.
        NecessaryInfo.Instance.MyCarControl = MyCarController;
        
        // Reported only after the car exists and is placed.
        SceneLoader.Instance.IAmLoaded(Scenes.Map);

        // Each press and release pair maps to an on and off call on the car controller. Brake, gas
        // and horn handlers call the car with no purchase check.
        MyGamePlayHUD.OnBrakeButtonDownEvent += MyHUD_OnBrakeButtonDownEvent;
        MyGamePlayHUD.OnBrakeButtonUpEvent += MyHUD_OnBrakeButtonUpEvent;
        MyGamePlayHUD.OnGasAccButtonDownEvent += MyHUD_OnGasAccButtonDownEvent;
        MyGamePlayHUD.OnGasAccButtonUpEvent += MyHUD_OnGasAccButtonUpEvent;
        MyGamePlayHUD.OnHornButtonDownEvent += MyHUD_OnHornButtonDownEvent;
        MyGamePlayHUD.OnHornButtonUpEvent += MyHUD_OnHornButtonUpEvent;

        MyGamePlayHUD.OnHandBrakeButtonDownEvent += MyGamePlayHUD_OnHandBrakeButtonDownEvent;
        MyGamePlayHUD.OnHandBrakeUpButtonEvent += MyGamePlayHUD_OnHandBrakeUpButtonEvent;
        MyGamePlayHUD.OnHandBrakeCancellButtonEvent += MyGamePlayHUD_OnHandBrakeCancellButtonEvent;
        
        MyGamePlayHUD.OnGetOutDriverButtonDownEvent += MyGamePlayHUD_OnGetOutDriverButtonDownEvent;
        MyGamePlayHUD.OnGetOutDrivetButtonUpEvent += MyGamePlayHUD_OnGetOutDrivetButtonUpEvent;
        MyGamePlayHUD.OnGetOutDriverCancellButtonEvent += MyGamePlayHUD_OnGetOutDriverCancellButtonEvent;
        
        MyGamePlayHUD.OnGetInDriverButtonDownEvent += MyGamePlayHUD_OnGetInDriverButtonDownEvent;
        MyGamePlayHUD.OnGetInDriverButtonUpEvent += MyGamePlayHUD_OnGetInDriverButtonUpEvent;
        
        MyGamePlayHUD.OnLeftArrowButtonClickDownEvent += MyGamePlayHUD_OnLeftArrowButtonClickDownEvent;
        MyGamePlayHUD.OnLeftArrowButtonClickUpEvent += MyGamePlayHUD_OnLeftArrowButtonClickUpEvent;

        MyGamePlayHUD.OnRightArrowButtonClickDownEvent += MyGamePlayHUD_OnRightArrowButtonClickDownEvent;
        MyGamePlayHUD.OnRightArrowButtonClickUpEvent += MyGamePlayHUD_OnRightArrowButtonClickUpEvent;
        
        
        

       


        // Swipes are routed through MySwipeSystem_OnSwipe, which ignores them while the tutorial
        // is visible.
        MySwipeSystem.OnSwipe += MySwipeSystem_OnSwipe;

        MyCarController.MyCameraSystem = MyCameraSystem;
        
        // The tutorial starts hidden. Start shows it again through StartTutorial when MainManager
        // allows it.
        MyTutorialClass.MyGameObject.SetActive(false);
        
        // Subscribes to a singleton that outlives this object; OnDisable unsubscribes.
        LeagueRewards.Instance.OnAddValue += Instance_OnAddValue;
    }

    /// <summary>
    /// Releasing either arrow calls the same NARROW method. Only the press handlers differ by
    /// direction.
    /// </summary>
    private void MyGamePlayHUD_OnRightArrowButtonClickUpEvent()
    {
        MyDriverController.NARROW();
    }

    private void MyGamePlayHUD_OnRightArrowButtonClickDownEvent()
    {
        MyDriverController.OnRightArrow();
    }

    private void MyGamePlayHUD_OnLeftArrowButtonClickUpEvent()
    {
        MyDriverController.NARROW();
    }

    private void MyGamePlayHUD_OnLeftArrowButtonClickDownEvent()
    {
        MyDriverController.OnLeftArrow();
    }

    /// <summary>
    /// Pairs with DeactiveDriverCamera. Switching to the driver view disables the main camera and
    /// blocks the shipment icon, and the other method undoes both.
    /// </summary>
    public void ActiveDriverCamera()
    {
        DriverCamera.SetActive(true);
        MyCameraSystem.GameMainCamera.enabled = false;
        CantShowShipmentIcon();
    }

    public void DeactiveDriverCamera()
    {
        DriverCamera.SetActive(false);
        MyCameraSystem.GameMainCamera.enabled = true;
        CanShowShipmentIcon();
    }

    /// <summary>
    /// Getting back in happens on release. The press handler below does nothing.
    /// </summary>
    private void MyGamePlayHUD_OnGetInDriverButtonUpEvent()
    {
        MyCarController.GetInDriver();
    }

    private void MyGamePlayHUD_OnGetInDriverButtonDownEvent()
    {
    }

    [FoldoutGroup("AbuseIM")] public int MaxEasterEggInOneMacth = 4;

    /// <summary>
    /// WantId tells the purchase prompt which item is asked about. Across this class, 0 is the
    /// handbrake, 1 is getting out and 2 is this case. Setting the state first freezes time before
    /// the panel appears.
    /// </summary>
    public void NoHavePassengerPlus()
    {
        CurrentGameState = GameState.PurchaseQuestion;
        MyPQUI.MyGameObejct.SetActive(true);
        PurchaseQuestionGamePlayUi.WantId = 2;
    }
    
    /// <summary>
    /// Without the purchase, the release opens the purchase prompt with id 1 and plays the locked
    /// voice. With the purchase, the driver gets out only where CanGetOutDriver allows it, and
    /// otherwise a notification is shown.
    /// </summary>
    private void MyGamePlayHUD_OnGetOutDrivetButtonUpEvent()
    {
        if (!DataBase.Instance.GetOutDriver.Purchased)
        {
            CurrentGameState = GameState.PurchaseQuestion;
            MyPQUI.MyGameObejct.SetActive(true);
            PurchaseQuestionGamePlayUi.WantId = 1;
            DriverVoices.Instance.Play(DriverVoices.DriverDiloges.GetOutLock);
        }
        else
        {
            if (CanGetOutDriver())
            {
                MyCarController.GetOutDriver();
            }
            else
            {
                MyNotfication.Show(".ﺖﺴﯿﻧ ﻥﺪﺷ ﻩﺩﺎﯿﭘ ﻪﺳﺍﻭ ﯽﺑﻮﺧ ﻞﺤﻣ ﺎﺠﻨﯾﺍ");
            }
        }
        
    }

    private void MyGamePlayHUD_OnGetOutDriverButtonDownEvent()
    {
    }

    private void MyGamePlayHUD_OnGetOutDriverCancellButtonEvent()
    {
    }

    /// <summary>
    /// Exit is refused on a jump road or between sections. With police active, it is also refused
    /// while the police can detect or are in the Gereftan or Detecting state. Everything else
    /// allows it.
    /// </summary>
    public bool CanGetOutDriver()
    {
        if (CurrentSectionType == SectionType.JumpRoad || CurrentSectionType == SectionType.None)
        {
            return false;
        }

        if (MyEnvironmentAdmin.PoliceActivated)
        {
            if (MyEnvironmentAdmin.PoliceActiveObjectClass.CanDetect ||
                MyEnvironmentAdmin.PoliceActiveObjectClass.CurrentPoliceCar == PoliceCarState.Gereftan ||
                MyEnvironmentAdmin.PoliceActiveObjectClass.CurrentPoliceCar == PoliceCarState.Detecting)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The purchase check runs on release. An unpurchased press does nothing, and its release then
    /// opens the prompt with id 0.
    /// </summary>
    private void MyGamePlayHUD_OnHandBrakeUpButtonEvent()
    {
        Debug.Log("Up");
        if (!DataBase.Instance.HandBrake.Purchased)
        {
            CurrentGameState = GameState.PurchaseQuestion;
            MyPQUI.MyGameObejct.SetActive(true);
            PurchaseQuestionGamePlayUi.WantId = 0;
        }
        else
        {
            MyCarController.HandBrakeOff();
        }
    }

    /// <summary>
    /// A cancelled press releases the handbrake only when it is owned. No prompt is shown
    /// otherwise.
    /// </summary>
    private void MyGamePlayHUD_OnHandBrakeCancellButtonEvent()
    {
        Debug.Log("Cancell");
        if (!DataBase.Instance.HandBrake.Purchased)
        {
        }
        else
        {
            MyCarController.HandBrakeOff();
        }
    }

    /// <summary>
    /// Engages only when purchased, so the up and cancel handlers are the ones that release it.
    /// </summary>
    private void MyGamePlayHUD_OnHandBrakeButtonDownEvent()
    {
        if (DataBase.Instance.HandBrake.Purchased)
        {
            MyCarController.HandBrakeOn();
        }
    }

    private void MyEnvironmentAdmin_OnExitSectionsEvent()
    {
        CurrentSection = null;
        CurrentSectionType = SectionType.None;
    }

    /// <summary>
    /// Each abuse counts only inside its matching section type, and only once per section because
    /// Abused is set after the first ticket. Overspeeding twice in one NoOverSpeed section gives
    /// one PlayerAbused call. Abuse values not listed here are ignored.
    /// </summary>
    private void MyCarController_OnAbuseProbabiltityEvent(Abuse obj)
    {
        switch (obj)
        {
            case Abuse.Overspeed:
                if (CurrentSectionType == SectionType.NoOverSpeed && CurrentSection != null && !CurrentSection.Abused)
                {
                    PlayerAbused(Abuse.Overspeed);
                    CurrentSection.Abused = true;
                }
                break;
            case Abuse.Horn:
                if (CurrentSectionType == SectionType.NoHorn && CurrentSection != null && !CurrentSection.Abused)
                {
                    PlayerAbused(Abuse.Horn);
                    CurrentSection.Abused = true;
                }
                break;
            case Abuse.Stop:
                if (CurrentSectionType == SectionType.NoStop && CurrentSection != null && !CurrentSection.Abused)
                {
                    PlayerAbused(Abuse.Stop);
                    CurrentSection.Abused = true;
                }
                break;
        }
        
    }

    /// <summary>
    /// The section is stored before the board is shown. NoOverSpeed shows the OverSpeed board and
    /// NoStop shows the NoPark board. Alley, EndTrip and unlisted types show no board.
    /// </summary>
    private void MyEnvironmentAdmin_OnEnterSectonsEvent(EnvironmentAdmin.Section section, SectionType obj)
    {
        CurrentSection = section;
        CurrentSectionType = obj;
        switch (obj)
        {
            case SectionType.CrossRoad:
                MySectionsPreview.ShowTrafficBoard(TrafficBoardType.CrossRoad);
                break;
            case SectionType.NoHorn:
                MySectionsPreview.ShowTrafficBoard(TrafficBoardType.NoHorn);
                break;
            case SectionType.NoOverSpeed:
                MySectionsPreview.ShowTrafficBoard(TrafficBoardType.OverSpeed);
                break;
            case SectionType.NoStop:
                MySectionsPreview.ShowTrafficBoard(TrafficBoardType.NoPark);
                break;
            case SectionType.Alley:
                
                break;
            case SectionType.EndTrip:
                break;
        }
    }

    private void MyEnvironmentAdmin_IwANTalarm(Transform t, Ambulance a)
    {
        MyAlarmSystem.GiveAlarmRoad(t, a);
    }

    /// <summary>
    /// Only the first call starts the radio, and later calls do nothing.
    /// </summary>
    public void StartMovingCar()
    {
        if (!_startingMoving)
        {
            _startingMoving = true;
            MyRadioPlayer.StartRadio();
        }
    }

    private void MyEnvironmentManager_OnMakeLastChunkEvent(Chunk c)
    {
        LastChunk = c;
    }

    private void MyCarController_OnWantToDisembarkEvent(Passenger p)
    {
    }

    /// <summary>
    /// Start runs after every Awake in the scene, so the spawned car and MatchDetails already exist
    /// here. DriverContrloer is scheduled by name through Invoke, so the string must stay equal to
    /// the method name.
    /// </summary>
    void Start()
    {
        QuestManager.Instance.GameStarted();
        StatisticsData.Instance.AddSdValue(StatisticsData.SDType.PlayCount, 1);
        Invoke("DriverContrloer", .0f);
        
        // The tutorial flag is recorded before the tutorial is shown.
        if (MainManager.Instance.CanPlayTutorial())
        {
            MainManager.Instance.TutorialShowed = true;
            StartTutorial();
        }
        
        // Egg numbers gathered in a previous match are dropped, so the end-of-ride check sees only
        // this match's eggs.
        EasterEggNumber.Clear();
        
        // Both league widgets start hidden with state None. Only the callback below can turn one
        // on, so without a connection or a running, joined league they stay off.
        MyGamePlayHUD.LeagueTotalDistanceObj.SetActive(false);
       
        MyGamePlayHUD.MyLeagueAlert.MyGameObject.SetActive(false);
        CurrentLeagueAlertState = LeagueAlertsState.None;
        if (MainManager.Instance.HasConnection() && LeagueSystem.Instance.IsOnline && LeagueSystem.IsParticipating && LeagueSystem.IsLeagueRunning)
        {
            // The callback returns an index s into LeagueMatchs. Counting types show the alert
            // popup with state Alert. Plain distance types show the distance object with
            // TotalDistance, and speed-threshold distance types show it with
            // TotalDistanceWithSpeed. Only Alert drives Instance_OnAddValue.
            LeagueRewards.Instance.GetLeagueMatchActive((s) =>
            {
                
                Debug.Log(s);
                LeagueAlertLeagueMatch = LeagueRewards.Instance.LeagueMatchs[s];
                CurrentLeagueType = LeagueRewards.Instance.LeagueMatchs[s].Type;
                switch (LeagueRewards.Instance.LeagueMatchs[s].Type)
                {
                        //Say Alert Exept That End Of League
                    case LeagueRewards.LeagueType.PassengerPickUpMatch:
                    case LeagueRewards.LeagueType.PassengerPickUpAll:
                    case LeagueRewards.LeagueType.PassengerDropMatch:
                    case LeagueRewards.LeagueType.passengerDropAll:
                    case LeagueRewards.LeagueType.MooiiMatch:
                    case LeagueRewards.LeagueType.MooiiAll:
                    case LeagueRewards.LeagueType.JumpMatch:
                    case LeagueRewards.LeagueType.JumpAll:
                    case LeagueRewards.LeagueType.ScarePeapleMatch:
                    case LeagueRewards.LeagueType.ScarePeapleAll:
                        Debug.Log("Active");
                        MyGamePlayHUD.MyLeagueAlert.MyGameObject.SetActive(true);
                        CurrentLeagueAlertState = LeagueAlertsState.Alert;
                        break;
                        
                        //Distance oobject
                    case LeagueRewards.LeagueType.TotalDistanceMatch:
                    case LeagueRewards.LeagueType.TotalDistanceAll:
                        MyGamePlayHUD.LeagueTotalDistanceObj.SetActive(true);
                        CurrentLeagueAlertState = LeagueAlertsState.TotalDistance;
                        break;
                    case LeagueRewards.LeagueType.TotalDistanceOverSpeed30Match:
                    case LeagueRewards.LeagueType.TotalDistanceOverSpeed30All:
                    case LeagueRewards.LeagueType.TotalDistanceOverSpeed40Match:
                    case LeagueRewards.LeagueType.TotalDistanceOverSpeed40All:
                    case LeagueRewards.LeagueType.TotalDistanceOverSpeed50Match:
                    case LeagueRewards.LeagueType.TotalDistanceOverSpeed50All:
                    case LeagueRewards.LeagueType.TotalDistanceOverSpeed60Match:
                    case LeagueRewards.LeagueType.TotalDistanceOverSpeed60All:
                    case LeagueRewards.LeagueType.TotalDistanceOverSpeed70Match:
                    case LeagueRewards.LeagueType.TotalDistanceOverSpeed70All:
                        Debug.Log("Active");
                        MyGamePlayHUD.LeagueTotalDistanceObj.SetActive(true);
                        CurrentLeagueAlertState = LeagueAlertsState.TotalDistanceWithSpeed;
                        break;
                }

                // IsAll matches start from the local player's current league score, and others
                // start at 0. With a score of 120, the first AddValue of 3 shows 120 to 123.
                if (LeagueRewards.Instance.LeagueMatchs[s].IsAll && LeagueSystem.Instance.CurrentLeague.GetLocalPlayer() != null)
                {
                    StartBaseLeagueScore = LeagueSystem.Instance.CurrentLeague.GetLocalPlayer().Score;
                }
                else
                {
                    StartBaseLeagueScore = 0;
                }
            });
        }
        // This runs whether or not the league path above was taken.
        InitTextures();
    }


    /// <summary>
    /// Loads from the Resources path "Textures/" plus the current map's texture name. If nothing
    /// loads or the asset is not a Texture, the as cast gives null and MainTexture is used instead.
    /// </summary>
    public void InitTextures()
    {
        var _currenttex = Resources.Load("Textures/" + MainManager.Instance.CurrentMacth.CurrentMap.TextureName) as Texture;

        
        if (_currenttex != null)
        {
            MainMaterial.mainTexture = _currenttex;
        }
        else
        {
            MainMaterial.mainTexture = MainTexture;
        }
    }

    /// <summary>
    /// Only values for this match's league type, and only in Alert state, are shown. The popup runs
    /// from the old total to the new one, and the total then advances. Starting at 0, two values of
    /// 1 show 0 to 1 and then 1 to 2.
    /// </summary>
    private void Instance_OnAddValue(LeagueRewards.LeagueType obj, int value)
    {
        if (obj == CurrentLeagueType
            && CurrentLeagueAlertState == LeagueAlertsState.Alert)
        {
            MyGamePlayHUD.MyLeagueAlert.Show(new LeagueAlert.data()
            {
                match = LeagueAlertLeagueMatch,
                startNumber = StartBaseLeagueScore,
                endNumber = StartBaseLeagueScore + value
            });
            StartBaseLeagueScore += value;
        }
    }

    /// <summary>
    /// The driver controller is initialised first. Hiding its camera afterwards leaves the main
    /// camera as the active view.
    /// </summary>
    private void DriverContrloer()
    {
        DriverController.Instance.Init();
        DriverCamera.SetActive(false);
    }

    private void MyCarController_PlayerChangePosZEvent(float z)
    {
    }

    /// <summary>
    /// Input is ignored while the tutorial is visible. Right sends 1 and Left sends 2 to the car,
    /// and other SwipeX values do nothing.
    /// </summary>
    void MySwipeSystem_OnSwipe(SwipeX s)
    {

        if (Instance.MyTutorialClass.MyGameObject.activeSelf)
        {
            return;
        }
        switch (s)
        {
            case SwipeX.Right:
                MyCarController.OnChangeLineClick(1);
                break;
            case SwipeX.Left:
                MyCarController.OnChangeLineClick(2);
                break;
        }
    }

    void MyHUD_OnGasAccButtonDownEvent()
    {
        MyCarController.AccelerationOn();
    }

    void MyHUD_OnGasAccButtonUpEvent()
    {
        MyCarController.AccelerationOff();

    }

    void MyHUD_OnBrakeButtonDownEvent()
    {
        MyCarController.BrakeOn();

    }

    void MyHUD_OnBrakeButtonUpEvent()
    {
        MyCarController.BrakeOff();

    }

    /// <summary>
    /// A horn press informs the car, starts the sound and counts toward quests. The release only
    /// informs the car and stops the sound.
    /// </summary>
    void MyHUD_OnHornButtonDownEvent()
    {
        MyCarController.OnHornClick_Down();
        CarAudioSystem.Instance.PlayHornSound();
        QuestManager.Instance.Horn();

    }

    void MyHUD_OnHornButtonUpEvent()
    {
        MyCarController.OnHornClick_Up();
        CarAudioSystem.Instance.StopHornSound();
    }

    #region SugarAndCodeToShowInfo

    /// <summary>
    /// Shows the get-out button only when the feature is owned.
    /// </summary>
    public void ActiveGetOutButton()
    {
        if (DataBase.Instance.GetOutDriver.Purchased)
        {
            MyGamePlayHUD.SetActiveGetOutButton();
        }
        
    }
    
    /// <summary>
    /// When the feature is not owned, the button is activated instead, so it stays visible and its
    /// release leads to the purchase prompt.
    /// </summary>
    public void DeActiveGetOutButton()
    {
        if (DataBase.Instance.GetOutDriver.Purchased)
        {
            MyGamePlayHUD.SetDeActiveGetOutButton();
        }
        else
        {
            MyGamePlayHUD.SetActiveGetOutButton();
        }
        
    }
    
    
    
    /// <summary>
    /// HUD states are pushed every frame from the game state. PurchaseQuestion and any state
    /// without a case (Telegram, EndOfLeague, RankingTable, EasterEgg) leave the HUD as it was.
    /// Quest does not touch the pause HUD.
    /// </summary>
    void Update()
    {
        switch (CurrentGameState)
        {
            case GameState.Play:
                MyEnvironmentManager.CheckPlayerPos(MyCarController.CarTransform);
                EnvironmentAdmin.Instance.UpdatePlayerPosition(MyCarController.MyZ, MyCarController.CarTransform.position.z);


                // NoDriverInCar and Starting map to Start, and Idle, Braking and SpeedUp map to
                // Normal. DriverOut maps to DriverOut and PassengerWithShipmentWaiting to
                // WaitForGetOutOrGo. Any other car state maps to ShowedDontTouchable.
                MyGamePlayHUD.CurrentGamePlayHUDState = MyCarController.CurrentCarState==CarState.NoDriverInCar || MyCarController.CurrentCarState == CarState.Starting ? GamePlayHUDState.Start : (MyCarController.CurrentCarState==CarState.Idle||MyCarController.CurrentCarState==CarState.Braking||MyCarController.CurrentCarState==CarState.SpeedUp)? GamePlayHUDState.Normal : MyCarController.CurrentCarState == CarState.DriverOut ? GamePlayHUDState.DriverOut : MyCarController.CurrentCarState == CarState.PassengerWithShipmentWaiting ? GamePlayHUDState.WaitForGetOutOrGo : GamePlayHUDState.ShowedDontTouchable;
                MySystemHUD.CurrentPauseHUDState = PauseHUDState.Resume;
                MySystemHUD.CurrentRepechageHUDState = RepechageHUDState.Hide;
                MySystemHUD.CurrentGemeOverHUDState = GameOverHUDState.Hide;
                // The shown value is Speed times 4 with one decimal, so 12.5 appears as "50.0".
                // The text is assigned only when the formatted string changes.
                if (SpeedBoard.text != ((MyCarController.Speed)*4.0f).ToString("0.0"))
                {
                    SpeedBoard.text = ((MyCarController.Speed)*4.0f).ToString("0.0");
                }
                
                break;
            case GameState.Pause:
                MyGamePlayHUD.CurrentGamePlayHUDState = GamePlayHUDState.Hide;
                MySystemHUD.CurrentPauseHUDState = PauseHUDState.Pause;
                MySystemHUD.CurrentRepechageHUDState = RepechageHUDState.Hide;
                MySystemHUD.CurrentGemeOverHUDState = GameOverHUDState.Hide;
                break;
            case GameState.PurchaseQuestion:

                break;
            case GameState.Repechage:
                MyGamePlayHUD.CurrentGamePlayHUDState = GamePlayHUDState.Hide;
                MySystemHUD.CurrentPauseHUDState = PauseHUDState.Hide;
                MySystemHUD.CurrentRepechageHUDState = RepechageHUDState.Show;
                MySystemHUD.CurrentGemeOverHUDState = GameOverHUDState.Hide;
                break;
            case GameState.GameOver:
                MyGamePlayHUD.CurrentGamePlayHUDState = GamePlayHUDState.Hide;
                MySystemHUD.CurrentPauseHUDState = PauseHUDState.Hide;
                MySystemHUD.CurrentRepechageHUDState = RepechageHUDState.Hide;
                MySystemHUD.CurrentGemeOverHUDState = GameOverHUDState.Show;
                break;
            case GameState.Quest:
                MyGamePlayHUD.CurrentGamePlayHUDState = GamePlayHUDState.Hide;
                MySystemHUD.CurrentRepechageHUDState = RepechageHUDState.Hide;
                MySystemHUD.CurrentGemeOverHUDState = GameOverHUDState.Hide;
                break;
        }

        // These key checks run in every game state. Space, Z, X and C open the information panel
        // for ambulance, beggar, jump road and police.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            MyShowEOI.Active(ShowInformationThings.EOIType.Ambulance);
        }

        if (Input.GetKeyDown(KeyCode.Z))
        {
            MyShowEOI.Active(ShowInformationThings.EOIType.Beggar);
        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            MyShowEOI.Active(ShowInformationThings.EOIType.JumpRoad);
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            MyShowEOI.Active(ShowInformationThings.EOIType.Police);
        }
    }

    /// <summary>
    /// The car's passenger capacity is passed along with the list, so the mirror always shows
    /// passengers against the current capacity.
    /// </summary>
    public void RefreshMirror(List<Passenger> p,bool showed =false)
    {
        MyMirrorHUD.Referesh(p, MyCarController.PassengerAvailbeNumber, showed);
    }

    /// <summary>
    /// Play is set first so time resumes and the car is unmuted before it is refreshed. Environment
    /// objects are then cleared with a distance of 50 and the second chance is recorded.
    /// </summary>
    public void TryAgain()
    {
        MainManager.Instance.ShowLog("CoreManager - TryAgain");
        CurrentGameState = GameState.Play;
        MainManager.Instance.ShowLog("CurrentGameState :"+CurrentGameState);
        MainManager.Instance.ShowLog("Go To RefreshCar");
        MyCarController.RefreshCar();
        MyEnvironmentAdmin.DeleteForwardEO(50f);
        MainManager.Instance.ShowLog("DeletedForwardEO");
        QuestManager.Instance.UsedSecondChance();
        
        // When the car is in a crossroad chunk, that chunk's cars are deactivated so the resumed
        // ride does not restart inside them.
        if (CurrentSection!=null)
        {
            if(CurrentSection.Chunk!=null && CurrentSection.Chunk.MyType == ChunkType.CrossRoad)
            CurrentSection.Chunk.DeactiveCars();
        }
    }

    public void RemoveEnvironmentObject(EnvironmentObject o)
    {
    }

    /// <summary>
    /// Quests are told about every bump. With Empty true only the notification follows, and
    /// otherwise the car plays the bump animation, uses one tire, plays the bump sound and the
    /// driver voice.
    /// </summary>
    public void CarOnBump(bool Empty)
    {
        if (Empty)
        {
            QuestManager.Instance.PassedSpeedBump(MyCarController._questAccBool, Empty);
            BumpNotfication.Instance.Show();
        }
        else
        {
            QuestManager.Instance.PassedSpeedBump(MyCarController._questAccBool, Empty);
            
            CarControler.Instance.BodyAnimator.SetTrigger("Bumping");
            CarControler.Instance.MyConsumer.UseTire(1);
            CarAudioSystem.Instance.PlayBumpSound();
            DriverVoices.Instance.Play(DriverVoices.DriverDiloges.Bumbing);
        }

        
    }

    /// <summary>
    /// Unlike CarOnBump, a pit always costs one tire and has no quest or notification branch.
    /// </summary>
    public void CarOnPit()
    {
        CarControler.Instance.BodyAnimator.SetTrigger("Bumping");
        CarControler.Instance.MyConsumer.UseTire(1);
        DriverVoices.Instance.Play(DriverVoices.DriverDiloges.Chale);
    }

    public void PlayerEmalGhanoon()
    {
        MyCarController.PoliceDetectMe();
    }

    /// <summary>
    /// Update then switches the HUD to the repechage view, and TryAgain leads back to Play.
    /// </summary>
    public void PlayerWasted()
    {
       
        CurrentGameState = GameState.Repechage;
 
    }

    /// <summary>
    /// Raised by PlayerAbused with the abuse type and by Mooooiii with Abuse.Mooii. Only these
    /// calls raise it.
    /// </summary>
    public event Action<Abuse> OnPlayerAbusedPoliceEvent;
        
    public void PlayerAbused(Abuse a)
    {
        QuestManager.Instance.GotTicket();
        DriverVoices.Instance.Play(DriverVoices.DriverDiloges.Jarime);

        if (OnPlayerAbusedPoliceEvent != null)
        {
            OnPlayerAbusedPoliceEvent(a);
        }
    }

    /// <summary>
    /// A near miss adds 1 to both Mooii league counters. Those counters can show the league alert
    /// through Instance_OnAddValue when the match type is Mooii. It also pays mooiiCoinValue
    /// through AddCoin and raises the abuse event with Mooii.
    /// </summary>
    public void Mooooiii(bool right)
    {
        MyMoooi.Show(right);
        
        QuestManager.Instance.NearMiss();
        
        MyCarController.PlayJumpAndMooiiDrvierOrPassengers(false);
        
        LeagueRewards.Instance.AddValue(LeagueRewards.LeagueType.MooiiAll, 1);
        LeagueRewards.Instance.AddValue(LeagueRewards.LeagueType.MooiiMatch, 1);
        
        
        Instance.AddCoin(NecessaryInfo.Instance.mooiiCoinValue);
        if (OnPlayerAbusedPoliceEvent != null)
        {
            OnPlayerAbusedPoliceEvent(Abuse.Mooii);
        }
    }

    /// <summary>
    /// Hurries the obstacle cars found by FindRadarObstacleCars from the car's z position with 30
    /// and the current lane.
    /// </summary>
    public void OnHornHurryUpCars()
    {
        ObstacleCar[] nearObstacleCars = MyEnvironmentAdmin.FindRadarObstacleCars(MyCarController.CarTransform.position.z, 30, MyCarController.MyLineController.CurrentLine);
        for (int i = 0; i < nearObstacleCars.Length; i++)
        {
            nearObstacleCars[i].HurryUp(true);
        }
    }

    public void MakeTireTrail()
    {
        MyTireTrail.MakeTireTrail();
    }

    #endregion

    public void DriverIsNearCar()
    {
        MyGamePlayHUD.DriverNearTheCar();
    }

    public void DriverNotNearCar()
    {
        MyGamePlayHUD.DriverNotNearTheCar();
    }

    /// <summary>
    /// Coins earned in this match. AddCoin raises both this total and the global coins, while quest
    /// rewards in EndQuestDonePanel bypass it.
    /// </summary>
    public int MatchCoin;

    public void AddCoin(int n)
    {
        MatchCoin += n;
        MainManager.Instance.EarnCoin(n);
        CoinSystem.Instance.ShowGamePlayCoin();
    }

    /// <summary>
    /// First step of the end-of-ride chain. Any recorded egg opens the gift page in EasterEgg
    /// state, and with none the chain moves straight to GoGameOverStaff.
    /// </summary>
    public void CheckEasterEggGiftAvailbe()
    {
        if (Instance.EasterEggNumber.Count >0)
        {
            CurrentGameState = GameState.EasterEgg;
            MySystemHUD.MyEasterEggGiftPage.Active();
        }
        else
        {
            GoGameOverStaff();
        }
    }
    
    /// <summary>
    /// A completed quest takes priority and parks in Quest, and EndQuestDonePanel later continues
    /// the chain. Otherwise an available telegram comes next, and failing both, GoGameOverStaff2.
    /// </summary>
    public void GoGameOverStaff()
    {
        if (QuestManager.Instance.HasCompletedQuest())
        {
            CurrentGameState = GameState.Quest;
        }
        else
        {
            if (TelegramAvailbe())
            {
                CurrentGameState = GameState.Telegram;
            }
            else
            {
                GoGameOverStaff2();
            }
        }
    }

    /// <summary>
    /// While the league time request is pending, the state does not change. A callback value s
    /// above 0 opens the ranking table, and an ended league opens the end-of-league page. Each page
    /// sets GameOver when it closes, and every other path sets GameOver at once.
    /// </summary>
    public void GoGameOverStaff2()
    {
        MySystemHUD.GameOverPage.SetActive(false);
        if (LeagueSystem.Instance.IsOnline && MainManager.Instance.HasConnection())
        {
            LeagueSystem.GetTimeToEndOfLeague((s) =>
            {
                if (LeagueSystem.Instance.IsOnline && LeagueSystem.IsParticipating)
                {
                    MySystemHUD.LeagueLoadingPage.SetActive(false);
                    
                    if (MainManager.Instance.LeagueEnded)
                    {
                        CurrentGameState = GameState.EndOfLeague;
                        MySystemHUD.EndOfLeaguePage.Active(() =>
                        {
                            CurrentGameState = GameState.GameOver;
                        });
                    }
                    else
                    {
                    
                        if (s > 0)
                        {
                            CurrentGameState = GameState.RankingTable;
                            MySystemHUD.LeageRankingPage.Acitve(() =>
                            {
                                CurrentGameState = GameState.GameOver;
                            });
                        }
                        else
                        {
                            CurrentGameState = GameState.GameOver;
                        }
                    }
                }
                else
                {
                    CurrentGameState = GameState.GameOver;
                }
            });

        }
        else
        {
            CurrentGameState = GameState.GameOver;
        }
    }
    
    /// <summary>
    /// Pays the reward of each of the first three quests that are finished directly into
    /// MainManager.Coin, so MatchCoin is unchanged. After new quests are made, it runs the same
    /// telegram-or-league tail as GoGameOverStaff.
    /// </summary>
    public void EndQuestDonePanel()
    {
        for (int i = 0; i < 3; i++)
        {
            if (QuestManager.Instance[i].Finished)
                MainManager.Instance.Coin += QuestManager.Instance[i].rewardCoins;
        }
        QuestManager.Instance.MakeNewQuests();
        MySystemHUD.QuestDonePanelActive = false;

        if (TelegramAvailbe())
        {
            CurrentGameState = GameState.Telegram;
        }
        else
        {
            GoGameOverStaff2();
        }
        
    }

    /// <summary>
    /// True only when an ad is set and its set time plus its length is at or before now in seconds.
    /// With a set time of 1000 and length 300, a now of 1300 gives true and 1299 gives false.
    /// </summary>
    public bool TelegramAvailbe()
    {
        if (PlayerInformation.Instance.Adveritised)
        {
            if (PlayerInformation.Instance.CurrentAds.SetedTime + PlayerInformation.Instance.CurrentAds.EndTimeLength <=PlayerInformation.Instance.ConvertToSecond(DateTime.Now.Ticks))
            {
                return true;
            }else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    #region Exit/Schadenfreude

    /// <summary>
    /// Side chosen by the latest ActivePassengerExitPlan call, and also passed to the arrow system.
    /// </summary>
    public bool CurrentExitPlanRight;

    /// <summary>
    /// _exitPlanShown guards against reactivating the exit plan for the same passenger. It resets
    /// for a new passenger or on deactivation.
    /// </summary>
    private bool _exitPlanShown = false;
    /// <summary>
    /// A null passenger closes the plan instead. During the tutorial the side is always left
    /// (false) and the tutorial is notified. Otherwise Random.value below 0.5 picks right, an even
    /// split.
    /// </summary>
    public void ActivePassengerExitPlan(Passenger p)
    {
        if (p==null)
        {
            DeActivePassengerExitPlan();
            return;
        }

        if (p != MyPassengerExitPlan.CurrentPassenger)
        {
            _exitPlanShown = false;
        }

        if (!_exitPlanShown)
        {
            _exitPlanShown = true;
            if (MyTutorialClass.MyGameObject.activeSelf)
            {
                CurrentExitPlanRight = false;
                MyPassengerExitPlan.Active(CurrentExitPlanRight, p);
                MyCarController.MyArrowSystem.Active(CurrentExitPlanRight);
                MyMirrorHUD.PassengerExiting();
                MyTutorialClass.ExitPlanActived();
            }
            else
            {
                if (Random.value < 0.5f)
                {
                    CurrentExitPlanRight = true;
                }
                else
                {
                    CurrentExitPlanRight = false;
                }
                MyPassengerExitPlan.Active(CurrentExitPlanRight, p);
                MyCarController.MyArrowSystem.Active(CurrentExitPlanRight);
                MyMirrorHUD.PassengerExiting();
            }
        }
    }

    /// <summary>
    /// Clearing the flag lets the next call show the plan again, even for the same passenger.
    /// </summary>
    public void DeActivePassengerExitPlan()
    {
        MyCarController.MyArrowSystem.Deactive();
        
        MyPassengerExitPlan.Hide();
        MyMirrorHUD.PassengerExited();
        _exitPlanShown = false;
    }

    #endregion

    public event Action OnCarCrashed;

    public void CarCrashed()
    {
        
        if (OnCarCrashed != null)
        {
            OnCarCrashed();
        }
    }

    [FoldoutGroup("AbuseIM")] public GameObject PoliceSirenAlarmVisual;

    /// <summary>
    /// DeactiveVisualPolice is also called by the Repechage, GameOver, Telegram, Quest and
    /// EasterEgg state setters.
    /// </summary>
    public void ActiveVisualPolice()
    {
        PoliceSirenAlarmVisual.SetActive(true);
    }

    public void DeactiveVisualPolice()
    {
        PoliceSirenAlarmVisual.SetActive(false);
    }


    public void ShowTurnOffMessage()
    {
        MyGamePlayHUD.MyCloudMessage.Show();
    }

    /// <summary>
    /// True while the driver camera is active, as set by ActiveDriverCamera and cleared by
    /// DeactiveDriverCamera.
    /// </summary>
    [HideInInspector]public bool CantShowShipmentIconBool = false;

    public void CanShowShipmentIcon()
    {
        CantShowShipmentIconBool = false;
    }

    public void CantShowShipmentIcon()
    {
        CantShowShipmentIconBool = true;
    }

    public void StartTutorial()
    {
        MyTutorialClass.Active();
    }

    /// <summary>
    /// Duplicates are kept, and the list is cleared in Start. CheckEasterEggGiftAvailbe only tests
    /// whether the count is above zero.
    /// </summary>
    public void AddEasterNumber(int n)
    {
        EasterEggNumber.Add(n);
    }

    [HideInInspector] public List<int> EasterEggNumber;

    public CFX_AutoDestructShuriken MyAccidentParticle;

    /// <summary>
    /// pos is a struct copy, so the caller's vector is unchanged. A position of (2, 0, 10) with a
    /// zOffset of 5 places the particle at (2, 1, 15).
    /// </summary>
    public void ActiveAccidentParticle(Vector3 pos,float zOffset)
    {
        pos.z += zOffset;
        pos.y += 1;
        MyAccidentParticle.MyTransform.position = pos;
        
        MyAccidentParticle.gameObject.SetActive(true);
        
    }

    /// <summary>
    /// Chosen in Start from the league match type. Only Alert lets Instance_OnAddValue show the
    /// popup.
    /// </summary>
    public enum LeagueAlertsState
    {
        None,
        Alert,
        TotalDistance,
        TotalDistanceWithSpeed,
    }

    /// <summary>
    /// Picks a random end-of-ride gift. The roll is in [0, rollLimit). Below 0.5 gives coins, 0.5 to
    /// 0.7 gives nothing, 0.7 to 0.9 gives a repair part, and 0.9 and up gives a decoration.
    /// </summary>
    public EasterGift GetEasterGift()
    {

        var easterGift = new EasterGift();
        var list = new List<int>();
        // Collects the indices 0 to 4, cast to DecorationsType, whose stock count is above zero.
        // They are the only decorations that can be gifted.
        for (int i = 0; i < 5; i++)
        {
            if (DataBase.Instance.GetDistanceDecorationCurrentNumber((DataBase.DecorationsType) i) > 0)
            {
                list.Add(i);
            }
        }

        // With no decoration in stock the roll stops at 0.9, and a roll of exactly 0.9 still gives
        // a repair part, so list is never indexed while empty. With stock, rollLimit is 1 and the
        // top 10% is decoration.
        var rollLimit = 0.9f;
        if (list.Count > 0)
        {
            rollLimit = 1;
        }
        var r = Random.Range(0f, rollLimit);

        // A roll of 0.65 gives Nothing. A roll of 0.95, possible only with decoration stock, gives
        // a decoration.
        if (r < 0.5)
        {
            //Coin
            easterGift.Type = GiftBase.Coin;
            // The integer Range excludes its upper bound, so the amount is 500 to 1900 in steps of
            // 100.
            easterGift.Value = Random.Range(5, 20)*100;
        }else if (r < 0.7f)
        {
            //Nothing
            easterGift.Type = GiftBase.Nothing;
        }else if (r < 0.9f || list.Count == 0)
        {
            //Repair

            easterGift.Type = GiftBase.RepairConsmer;


            // The integer Range gives 0 to 3, so one of the four cases always sets the consumable.
            switch (Random.Range(0, 4))
            {
                case 0:
                    easterGift.RepairConsumables = Consumables.BreakePad;
                    break;
                case 1:
                    easterGift.RepairConsumables = Consumables.Oil;
                    break;
                case 2:
                    easterGift.RepairConsumables = Consumables.Pile;
                    break;
                case 3:
                    easterGift.RepairConsumables = Consumables.Tire;
                    break;
                
            }
        }
        else
        {
            //Decoraion
            easterGift.Type = GiftBase.Decoration;
            // Picks uniformly among the decoration indices that have stock. The list is non-empty
            // here, because rollLimit was raised to 1 only when it had entries.
            easterGift.DecorationGifted = (DataBase.DecorationsType) list[Random.Range(0, list.Count)];
        }


        return easterGift;

    }
}
