/*
 * A pooled roadside passenger that waits for the player's car, boards it, rides a random distance
 * and gets off, paying a fare. Activate resets the ride state, rolls whether a shipment comes
 * along, and sets ReadyForEntering. A trigger with the Player-tagged collider registers it with
 * the CarControler, which later calls EnterTheTaxi with a callback. Update then slides it along z
 * to the car's entry point; without a shipment it boards through WaitForGoOfogh, and with one it
 * waits for EnterWithShipment. Once the car passes PlayerZ + TripLength, StartExiting raises
 * OnDisembarkEvent, possibly after waiting in CoreManager's queue. ExitTaxi puts it at a door and
 * pays through PayMoney, and WaitForExit returns it to Normal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DgadUnity;

public class Passenger : EnvironmentObject
{
    [Header("Passenger Settings")]
    public PassengerVoices MyVoices;
    public PassengerType MyType;
    public Material[] MyMaterials;
    public MeshRenderer[] _myMeshRenderer;

    /// <summary>
    /// Picks one material and applies it to every listed renderer, so the whole body shares a
    /// single look; with no materials the renderers keep what they have. Slots FixRenderers
    /// emptied are skipped.
    /// </summary>
    public void SetMaterialMesh()
    {
        if (MyMaterials.Length > 0)
        {
            // Integer Random.Range excludes its upper bound, so with 3 materials k is 0, 1 or 2.
            int k = Random.Range(0, MyMaterials.Length);
            for (int i = 0; i < _myMeshRenderer.Length; i++)
            {
                if (_myMeshRenderer[i] != null)
                    _myMeshRenderer[i].material = MyMaterials[k];
            }
        }
    }

    /// <summary>
    /// Run from the Inspector context menu: gathers every MeshRenderer on this object and its
    /// children, then nulls those named Box so SetMaterialMesh leaves them unchanged.
    /// </summary>
    [ContextMenu("FixRenderers")]
    public void FixRenderers()
    {
        _myMeshRenderer = GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < _myMeshRenderer.Length; i++)
        {
            if (_myMeshRenderer[i].name == "Box")
            {
                _myMeshRenderer[i] = null;
            }
        }
    }

    private StatePassenger _currentPassenger = StatePassenger.Normal;
    /// <summary>
    /// Each state also sets the Box prompt's visibility, and only ReadyForEntering shows it; a
    /// value outside the three handled cases leaves the state and the box as they were.
    /// </summary>
    public StatePassenger CurrentPassenger
    {
        get
        {
            return _currentPassenger;
        }
        set
        {
            switch (value)
            {
                case StatePassenger.Normal:
                    _currentPassenger = StatePassenger.Normal;
                    Box.SetActive(false);
                    break;
                case StatePassenger.InTaxi:
                    _currentPassenger = StatePassenger.InTaxi;
                    // Marks where the trip starts; Update ends the trip once the car's z exceeds
                    // PlayerZ + TripLength. MyPlayer must be assigned before this state is set.
                    PlayerZ = MyPlayer.CarTransform.position.z;
                    Box.SetActive(false);
                    break;
                case StatePassenger.ReadyForEntering:
                    // Clears the boarding animation so a reused passenger starts from its waiting
                    // pose.
                    MyAnimator.SetBool("TakeTaxi", false);
                    _currentPassenger = StatePassenger.ReadyForEntering;
                    Box.SetActive(true);
                    break;
                default:
                    break;
            }
        }
    }


    public delegate void DisembarkDelegate(Passenger p);
    /// <summary>
    /// Raised by StartExiting with this passenger once it wants to get out.
    /// </summary>
    public event DisembarkDelegate OnDisembarkEvent;

    /// <summary>
    /// Does nothing for passengers; boarding goes through the trigger and EnterTheTaxi instead.
    /// </summary>
    public override void Interact()
    {
    }


    #region ShipmentBase
    /// <summary>
    /// Set once the trip distance is covered; it stops the trip-end check from firing again and
    /// makes Update grow WaitForExitLength. Activate clears it.
    /// </summary>
    private bool _readyForDisembark = false;
    public bool ShipmentOk = false;
    public bool WithShipment = false;
    public GameObject ShipmentIcon;
    public bool ShowShipmentIcon = false;
    /// <summary>
    /// Set in Activate to a value from 0 to 3 when a shipment is rolled.
    /// </summary>
    public int ShipmentNummber = 0;
    #endregion

    #region TripBase
    [Header("Look Ater")]
    public Transform LookAterTransfrom;

    [Header("Box")]
    public Sprite HeadSprite;
    public GameObject Box;
    [Header("Animation")]
    public Animator MyAnimator;
    [Header("Trip Details")]
    public float TripLength;
    public float PlayerZ;
    public bool TutorialPassenger;
    #endregion

    /// <summary>
    /// Grows by CarControler.Instance.Speed every frame after the trip ends (not scaled by frame
    /// time); CalcuteWaitLength resets it to 0.
    /// </summary>
    public float WaitForExitLength;
    /// <summary>
    /// Car z when the passenger asked to get out; CurrentMode and PayMoney measure the distance
    /// driven since then.
    /// </summary>
    public float AskToExitPosz;

    public CarControler MyPlayer;

    /// <summary>
    /// Resets per-ride state before base.Activate, so a pooled passenger never carries shipment,
    /// payment or tutorial flags from its last use.
    /// </summary>
    public override void Activate(int lineNumber, float z, LineManager linemanager)
    {
        SetMaterialMesh();

        ShipmentOk = false;
        _readyForDisembark = false;
        // A tutorial passenger's enlarged collider goes back to its own size.
        if (TutorialPassenger)
        {
            BoxCollider box = GetComponent<BoxCollider>();
            // Undoes the ×2, ×2, ×3 growth from DeactiveShipmentBaseForTutorial: a tutorial size
            // of (2, 4, 3) returns to (1, 2, 1).
            box.size = new Vector3(box.size.x / 2f, box.size.y / 2f, box.size.z / 3f);
        }
        TutorialPassenger = false;
        // Runs after TutorialPassenger is cleared and shows the Box prompt for the new ride.
        CurrentPassenger = StatePassenger.ReadyForEntering;
        float s = 0f;
        // s is a probability: with s = 0.3, Random.value <= 0.3 gives about 30% of passengers a
        // shipment, and s >= 1 gives one every time.
        if (DataBase.Instance.GetOutDriver.Purchased) s = NecessaryInfo.Instance.PassengerWithShipmentChangeBuyyed;
        else s = NecessaryInfo.Instance.PassengerWithShipmentChangeNotBuyyed;

        if (Random.value <= s)
        {
            WithShipment = true;
            ShipmentNummber = Random.Range(0, 4);
            if (ShipmentIcon != null)
            {
                ShipmentIcon.SetActive(true);
                ShowShipmentIcon = true;
            }
        }
        else
        {
            WithShipment = false;
            if (ShipmentIcon != null)
            {
                ShipmentIcon.SetActive(false);
                ShowShipmentIcon = false;
            }
        }


        // _paid guards PayMoney so one ride pays at most once.
        _paid = false;
        // Replaces the field's default of 1 on every activation; Update reads it as seconds per
        // unit of distance to the door.
        TimeToLerpToDoorPos = 0.6f;
        base.Activate(lineNumber, z, linemanager);
    }

    /// <summary>
    /// Marks a tutorial passenger, drops any shipment and enlarges its trigger collider. Activate
    /// shrinks the collider only once, so it expects one call per activation.
    /// </summary>
    public void DeactiveShipmentBaseForTutorial()
    {
        TutorialPassenger = true;
        WithShipment = false;
        GetComponent<BoxCollider>().size = new Vector3(GetComponent<BoxCollider>().size.x * 2f,
            GetComponent<BoxCollider>().size.y * 2f,
            GetComponent<BoxCollider>().size.z * 3f);
        if (ShipmentIcon != null)
        {
            ShipmentIcon.SetActive(false);
            ShowShipmentIcon = false;
        }
    }


    public override bool CanDeactive(float p)
    {
        // A riding passenger is parked off-screen but still tracks the trip, so it must not be
        // recycled.
        if (CurrentPassenger == StatePassenger.InTaxi) return false;
        return base.CanDeactive(p);
    }


    /// <summary>
    /// Only a waiting passenger offers itself; the Player collider must carry a CarControler.
    /// </summary>
    private void OnTriggerEnter(Collider c)
    {
        if (CurrentPassenger == StatePassenger.ReadyForEntering)
        {
            if (c.tag == "Player")
            {
                c.GetComponent<CarControler>().UseMeForPassenger(this);
            }
        }
    }

    /// <summary>
    /// Unregisters in any state, so the car forgets a passenger it drove past.
    /// </summary>
    private void OnTriggerExit(Collider c)
    {
        if (c.tag == "Player")
        {
            c.GetComponent<CarControler>().DontUseMeForPassenger(this);
        }
    }

    public float TimeToLerpToDoorPos = 1f;
    public float WaitRatio = 0.2f;
    void Update()
    {
        // idle is true only while a shipment passenger stands at the door; EnterWithShipment
        // clears it.
        if (CurrentPassenger == StatePassenger.ReadyForEntering)
        {
            if (!idle)
            {
                MyAnimator.SetBool("TakeTaxi", true);
            }
            else
            {
                MyAnimator.SetBool("TakeTaxi", false);
                MyAnimator.SetBool("Walk", false);
            }
        }

        // Keeps the look-at transform facing the camera every frame.
        LookAterTransfrom.LookAt(CoreManager.Instance.MyCameraSystem.CameraTransfrom);


        if (LerpToPos)
        {
            _walkTime += Time.deltaTime;
            Vector3 v = MyTransform.position;
            // Lerp progress is _walkTime / (TimeToLerpToDoorPos × distance), so the walk lasts
            // longer the farther away it started: 5 units at 0.6 takes 3 s. The target z is read
            // each frame, so it follows the moving car; only z changes.
            v.z = Mathf.Lerp(CatchPos, MyPlayer.EnterPassengerToCarPosition.position.z, _walkTime / (TimeToLerpToDoorPos * Mathf.Abs(CatchPos - MyPlayer.EnterPassengerToCarPosition.position.z)));
            MyTransform.position = v;

            // Within 0.5 units counts as arrived; the lerp may never hit the moving target
            // exactly.
            if (Mathf.Abs(MyTransform.position.z - MyPlayer.EnterPassengerToCarPosition.position.z) < 0.5f)
            {
                _walkTime = 0f;
                if (!WithShipment)
                {
                    LerpToPos = false;
                    MyAnimator.SetBool("InCab", true);
                    // A passenger without a shipment boards on its own after 0.5 s.
                    StartCoroutine(WaitForGoOfogh(0.5f));
                }
                else
                {
                    idle = true;
                    LerpToPos = false;
                    MyAnimator.SetBool("Walk", false);
                    MyAnimator.SetBool("TakeTaxi", false);

                    // lerpEnd keeps the shipment line and PassengerShipmentWait to one call per
                    // ride; EnterTheTaxi resets it.
                    if (!lerpEnd)
                    {
                        lerpEnd = true;
                        PlayVoice(PassengerVoices.PassengerDialogs.Shipment);

                        CarControler.Instance.PassengerShipmentWait();
                    }
                }
            }
        }

        if (_readyForDisembark) WaitForExitLength += CarControler.Instance.Speed;

        if (CurrentPassenger == StatePassenger.InTaxi)
        {
            if (!_readyForDisembark)
            {
                // For example, with PlayerZ 100 and TripLength 250 the trip ends once the car
                // passes z = 350.
                if (MyPlayer.CarTransform.position.z > PlayerZ + TripLength)
                {
                    _readyForDisembark = true;
                    // When CoreManager refuses, the passenger joins its waiting list and the block
                    // below retries every frame.
                    if (CoreManager.Instance.CanPassengerAlertToExit())
                    {
                        StartExiting();
                    }
                    else
                    {
                        _waitingForAlertToExit = true;
                        CoreManager.Instance.PassengerWaitingForAlertExitList.Add(this);
                    }
                }
            }

            if (_waitingForAlertToExit)
            {
                if (CoreManager.Instance.CanPassengerAlertToExit())
                {
                    _waitingForAlertToExit = false;
                    // Leaves the list before StartExiting, so a passenger is listed at most once.
                    CoreManager.Instance.PassengerWaitingForAlertExitList.Remove(this);
                    StartExiting();
                }
            }
        }

        // ShowShipmentIcon is set true only where ShipmentIcon is non-null; CoreManager's flag can
        // still hide every icon.
        if (ShowShipmentIcon)
        {
            if (!CoreManager.Instance.CantShowShipmentIconBool)
                ShipmentIcon.SetActive(true);
            else
                ShipmentIcon.SetActive(false);
        }
        else if (ShipmentIcon != null)
        {
            ShipmentIcon.SetActive(false);
        }
    }


    [HideInInspector]
    public bool LerpToPos = false;
    /// <summary>
    /// Passenger z when boarding began; the fixed start of the walk lerp.
    /// </summary>
    float CatchPos = 0f;
    float _walkTime = 0f;


    bool idle = false;
    bool lerpEnd = false;
    bool _waitingForAlertToExit = false;

    /// <summary>
    /// Height at boarding; ExitTaxi restores it because boarding parks the object at (-900, -900,
    /// -900).
    /// </summary>
    private float _catchY;

    /// <summary>
    /// Returns the passenger to waiting so it can be picked again. It does not reset LerpToPos,
    /// idle or lerpEnd.
    /// </summary>
    public void Refresh()
    {
        _boardingStarted = false;
        PassengerGoingExit = false;
        CurrentPassenger = StatePassenger.ReadyForEntering;
    }

    /// <summary>
    /// Stored by EnterTheTaxi and invoked once boarding finishes, with (true, WithShipment, MyType,
    /// this).
    /// </summary>
    private System.Action<bool, bool, PassengerType, Passenger> EnteringAction;
    public bool PassengerGoingExit = false;
    bool _boardingStarted = false;


    /// <summary>
    /// Switches to InTaxi at once, so CanDeactive refuses and PlayerZ is taken now, then starts the
    /// walk to the door. The float Random.Range picks TripLength between the two limits, both
    /// inclusive.
    /// </summary>
    public void EnterTheTaxi(System.Action<bool, bool, PassengerType, Passenger> action)
    {
        PassengerGoingExit = true;
        _boardingStarted = false;
        _catchY = MyTransform.position.y;
        CurrentPassenger = StatePassenger.InTaxi;
        MyAnimator.SetBool("Walk", true);

        TripLength = Random.Range(NecessaryInfo.Instance.MinTripLength, NecessaryInfo.Instance.MaxTripLength);
        EnteringAction = action;

        lerpEnd = false;
        LerpToPos = true;
        CatchPos = MyTransform.position.z;
    }

    /// <summary>
    /// Called once the car accepts the shipment; ShipmentIcon must be set here, since it is used
    /// without a null check.
    /// </summary>
    public void EnterWithShipment()
    {
        idle = false;
        MyAnimator.SetBool("TakeTaxi", true);
        MyAnimator.SetBool("InCab", true);
        ShipmentOk = true;
        ShipmentIcon.SetActive(false);
        ShowShipmentIcon = false;
        StartCoroutine(WaitForGoOfogh(0.5f));
    }

    /// <summary>
    /// _boardingStarted makes this run once per ride; later calls do nothing until Refresh or
    /// EnterTheTaxi clears it.
    /// </summary>
    IEnumerator WaitForGoOfogh(float s)
    {
        if (!_boardingStarted)
        {
            _boardingStarted = true;

            yield return new WaitForSeconds(s);
            // Parks the object far away instead of deactivating it, since Update must keep running
            // to detect the end of the trip.
            MyTransform.position = new Vector3(-900f, -900f, -900f);
            EnteringAction(true, WithShipment, MyType, this);
            PassengerGoingExit = false;

            LeagueRewards.Instance.AddValue(LeagueRewards.LeagueType.PassengerPickUpAll);
            LeagueRewards.Instance.AddValue(LeagueRewards.LeagueType.PassengerPickUpMatch);
            StatisticsData.Instance.AddSdValue(StatisticsData.SDType.PassengerPickUpCount);
        }
    }

    /// <summary>
    /// True from ExitTaxi until WaitForExit finishes.
    /// </summary>
    public bool Exiting = false;
    private Transform _doorCatchTransform;
    private System.Action<bool> ExitAction;
    /// <summary>
    /// A normal exit takes a free door from the car and pays at once. The jump exit reuses the door
    /// from an earlier call and does not pay here.
    /// </summary>
    public void ExitTaxi(bool jump)
    {
        Exiting = true;
        CarAudioSystem.Instance.PlayDoorSound();
        LeagueRewards.Instance.AddValue(LeagueRewards.LeagueType.passengerDropAll);
        LeagueRewards.Instance.AddValue(LeagueRewards.LeagueType.PassengerDropMatch);
        StatisticsData.Instance.AddSdValue(StatisticsData.SDType.PassengerDropOffCount);

        if (!jump)
        {
            _doorCatchTransform = CarControler.Instance.GetFreeDoor(this);
            MyTransform.position = _doorCatchTransform.position;
            MyAnimator.SetBool("Walk", false);
            MyAnimator.SetBool("InCab", false);
            MyAnimator.SetBool("TakeTaxi", false);
            StartCoroutine(WaitForExit(0.5f));
            PayMoney();
        }
        else
        {
            MyTransform.position = _doorCatchTransform.position;
            MyAnimator.SetBool("Walk", false);
            MyAnimator.SetBool("InCab", false);
            MyAnimator.SetBool("TakeTaxi", false);
            StartCoroutine(WaitForExit(0.2f));
        }

        // Keeps the door's x and z but puts the passenger back at its boarding height.
        Vector3 s = MyTransform.position;
        s.y = _catchY;
        MyTransform.position = s;
    }
    /// <summary>
    /// Hands the passenger back to the car after the delay, frees its door and returns it to
    /// Normal, which hides the Box prompt. The door sound plays here as well as in ExitTaxi.
    /// </summary>
    IEnumerator WaitForExit(float s)
    {
        CarAudioSystem.Instance.PlayDoorSound();
        yield return new WaitForSeconds(s);

        Exiting = false;
        CarControler.Instance.ExitPassneger(this);
        CarControler.Instance.SetFreeDoor(_doorCatchTransform);
        CurrentPassenger = StatePassenger.Normal;
        CoreManager.Instance.RefreshMirror(CarControler.Instance.MyPassengers);
    }




    /// <summary>
    /// Starts measuring the exit distance from the car's current z.
    /// </summary>
    public void CalcuteWaitLength()
    {
        AskToExitPosz = CarControler.Instance.CarTransform.position.z;
        WaitForExitLength = 0f;
    }
    /// <summary>
    /// Resets the exit distance before raising the event, so listeners calling CurrentMode start in
    /// the first band.
    /// </summary>
    public void StartExiting()
    {
        PlayVoice(PassengerVoices.PassengerDialogs.WantToExit);
        CalcuteWaitLength();
        if (OnDisembarkEvent != null) OnDisembarkEvent(this);
    }

    /// <summary>
    /// d is the distance driven since the exit request, compared with thresholds in rising order.
    /// With limits of 20, 40 and 60, d = 30 gives Yellow and d = 70 gives OutOfLentgh.
    /// </summary>
    public ExitingMode CurrentMode()
    {
        if ((CarControler.Instance.CarTransform.position.z - AskToExitPosz) < NecessaryInfo.Instance.GreenLenghTripEnd) return ExitingMode.Green;
        else if ((CarControler.Instance.CarTransform.position.z - AskToExitPosz) < NecessaryInfo.Instance.YellowLengthTripEnd) return ExitingMode.Yellow;
        else if ((CarControler.Instance.CarTransform.position.z - AskToExitPosz) < NecessaryInfo.Instance.RedLengthTripEnd) return ExitingMode.Red;
        else return ExitingMode.OutOfLentgh;
    }


    bool _paid = false;
    /// <summary>
    /// Tutorial passengers never pay, and _paid stays false for them.
    /// </summary>
    public void PayMoney()
    {
        if (!_paid)
        {
            if (!TutorialPassenger)
            {
                _paid = true;
                int s = 0;
                float e = 1f;

                if ((CarControler.Instance.CarTransform.position.z - AskToExitPosz) < NecessaryInfo.Instance.GreenLenghTripEnd)
                {
                    e = NecessaryInfo.Instance.GreenAreaRatio;
                    PlayVoice(PassengerVoices.PassengerDialogs.GreenExit);
                    DriverVoices.Instance.Play(DriverVoices.DriverDiloges.PassengerGreenPay);
                }
                else if ((CarControler.Instance.CarTransform.position.z - AskToExitPosz) < NecessaryInfo.Instance.YellowLengthTripEnd)
                {
                    e = NecessaryInfo.Instance.YellowAreaRatio;
                    PlayVoice(PassengerVoices.PassengerDialogs.GreenExit);
                    DriverVoices.Instance.Play(DriverVoices.DriverDiloges.PassengerGreenPay);
                }
                else if ((CarControler.Instance.CarTransform.position.z - AskToExitPosz) < NecessaryInfo.Instance.RedLengthTripEnd)
                {
                    e = NecessaryInfo.Instance.RedAreaRatio;
                    PlayVoice(PassengerVoices.PassengerDialogs.RedOrOutExit);
                    DriverVoices.Instance.Play(DriverVoices.DriverDiloges.PassengerRedPay);
                }
                else
                {
                    // Past the red band the fare multiplier is 0, yet AddCoin still runs with 0.
                    e = 0f;
                    PlayVoice(PassengerVoices.PassengerDialogs.RedOrOutExit);
                    DriverVoices.Instance.Play(DriverVoices.DriverDiloges.PassengerDontPay);
                }


                // Fare = TripLength × price per meter × car, decoration and band ratios, rounded,
                // then scaled by the map ratio and rounded again. For example, 200 × 0.5 × 1 × 1 ×
                // 1 = 100, and × 1.2 = 120 coins.
                s = Mathf.RoundToInt(TripLength * NecessaryInfo.Instance.EveryMeterPrice * MainManager.Instance.CurrentMacth.Car.RatioCarForPassenger * DataBase.Instance.GetDecorationsRatio() * e);
                s = Mathf.RoundToInt(MainManager.Instance.CurrentMacth.CurrentMap.PassengerPriceRatio * s);
                CoreManager.Instance.AddCoin(s);
                StatisticsData.Instance.AddSdValue(StatisticsData.SDType.TaxiFare, s);
            }
        }
    }





    // Voices
    public void PlayVoice(params PassengerVoices.PassengerDialogs[] dialog)
    {
        // A single line uses the single-dialog overload; any other count, including none, goes to
        // the array overload.
        if (MyVoices != null)
        {
            if (dialog.Length == 1) MyVoices.Play(dialog[0]);
            else MyVoices.Play(dialog);
        }
    }

}
