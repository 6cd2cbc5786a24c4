using System;
using System.Collections.Generic;
using UnityEngine;

// The taxi: speed from gas and brake within the match car's limits, lanes through its LineManager,
// passengers boarding when it stands beside them and leaving at a free door on the exit side.
public class CarControler : MonoBehaviour
{
    private static CarControler _refrence = null;
    public static CarControler Instance { get { return _refrence; } }

    public float Speed;
    public LineManager MyLineController;
    public Transform CarTransform;
    public Transform EnterPassengerToCarPosition;
    public List<Passenger> MyPassengers = new List<Passenger>();
    public List<Passenger> WantExitPassengers = new List<Passenger>();
    public CameraSystem MyCameraSystem;
    public ArrowSystem MyArrowSystem;
    public float MyZ;
    public CarState CurrentCarState;
    public int PassengerAvailbeNumber = 3;
    public bool _questAccBool;
    public Animator BodyAnimator;
    public CarConsumer MyConsumer;

    [Header("Car")]
    public Transform ModelParent;
    public Transform[] Doors = new Transform[0];
    public float LineChangeSpeed = 10f;
    public float OverSpeed = 12.5f;
    public float JumpHeight = 3f;
    public float EngineStartTime = 1f;

    public event Action<float> PlayerChangePosZEvent;
    public event Action<Passenger> OnWantToDisembarkEvent;
    public event Action<Abuse> OnAbuseProbabiltityEvent;

    private float _maxSpeed, _minSpeed, _accelerationTime, _brakeTime, _backToNormalTime;
    private bool _gas, _brake, _handBrake, _horn;
    private bool _jumping;
    private float _jumpStartZ, _jumpDistance;
    private readonly List<Passenger> _nearPassengers = new List<Passenger>();
    private readonly List<Passenger> _boardingPassengers = new List<Passenger>();
    private readonly List<Transform> _busyDoors = new List<Transform>();
    private Passenger _shipmentPassenger;
    private readonly HashSet<Passenger> _hornCalled = new HashSet<Passenger>();
    private readonly HashSet<Passenger> _sharedTrip = new HashSet<Passenger>();
    private float _rideDistance;
    // Distance not yet counted in whole units: all of it, then over the speeds 30, 40, 50, 60 and 70.
    private readonly float[] _uncountedDistance = new float[6];

    void Awake()
    {
        _refrence = this;
    }

    // Puts the match car's model (a prefab with its CarModel) in the taxi and takes its limits.
    public void SetCarDetails(GameObject prefab)
    {
        Transform model = Instantiate(prefab).transform;
        model.parent = ModelParent;
        model.localPosition = new Vector3(0f, 0f, 0f);
        AgainInit();
    }

    // Reads the match car's speed limits and times again (after a repair).
    public void AgainInit()
    {
        DataBase.CarItem car = MainManager.Instance.CurrentMacth.Car;
        _maxSpeed = car.MaxSpeed;
        _minSpeed = car.MinSpeed;
        _accelerationTime = car.AccelerationTime;
        _brakeTime = car.BrakeTime;
        _backToNormalTime = car.BackToNormalTime;
    }

    bool Driving()
    {
        return CurrentCarState == CarState.Idle || CurrentCarState == CarState.Braking || CurrentCarState == CarState.SpeedUp;
    }

    static float MoveTowards(float current, float target, float step)
    {
        if (Math.Abs(target - current) <= step) return target;
        return current + Math.Sign(target - current) * step;
    }

    void Update()
    {
        if (CoreManager.Instance.CurrentGameState != GameState.Play) return;
        float dt = Time.deltaTime;
        bool driving = Driving();
        Vector3 p = CarTransform.position;

        if (_jumping)
        {
            p.z += Speed * dt;
            float t = (p.z - _jumpStartZ) / _jumpDistance;
            if (t >= 1f)
            {
                _jumping = false;
                p.y = 0f;
            }
            else
            {
                p.y = 4f * JumpHeight * t * (1f - t);
            }
        }
        else
        {
            if (driving) CurrentCarState = (_brake || _handBrake) ? CarState.Braking : _gas ? CarState.SpeedUp : CarState.Idle;

            // Brake goes down to a stop (the hand brake at once), gas up to the top speed, neither back to the
            // normal (minimum) speed. The car stands while a passenger walks to it.
            float target = _minSpeed;
            float time = _backToNormalTime;
            if (!driving || _handBrake || _boardingPassengers.Count > 0)
            {
                target = 0f;
                time = 0f;
            }
            else if (_brake)
            {
                target = 0f;
                time = _brakeTime;
            }
            else if (_gas)
            {
                target = _maxSpeed;
                time = _accelerationTime;
            }
            Speed = MoveTowards(Speed, target, time > 0f ? _maxSpeed / time * dt : float.MaxValue);
            p.z += Speed * dt;
        }

        p.x = MoveTowards(p.x, MyLineController.MyLine[MyLineController.CurrentLine].X, LineChangeSpeed * dt);
        float dz = p.z - CarTransform.position.z;
        bool moved = p.z != CarTransform.position.z;
        CarTransform.position = p;
        MyZ = p.z;
        if (moved)
        {
            CoreManager.Instance.StartMovingCar();
            if (PlayerChangePosZEvent != null) PlayerChangePosZEvent(MyZ);
            CountDistance(dz);
        }

        if (Speed > OverSpeed) RaiseAbuse(Abuse.Overspeed);
        if (_horn) RaiseAbuse(Abuse.Horn);
        if (driving && Speed <= 0f && !_jumping)
        {
            RaiseAbuse(Abuse.Stop);
            TakePassengers();
            LetPassengerOut();
        }
    }

    // The distance driven goes to the quests, and in whole units to the league (also per speed band, speed as
    // the speed board shows it) and the statistics.
    void CountDistance(float dz)
    {
        float shownSpeed = Speed * 4f;
        int line = MyLineController.CurrentLine;
        QuestManager.Instance.DistanceCovered(dz, line == 0 || line == MyLineController.MyLine.Length - 1, _questAccBool, shownSpeed);
        _rideDistance += dz;
        for (int i = 0; i < _uncountedDistance.Length; i++)
        {
            if (i > 0 && shownSpeed <= 20f + 10f * i) continue;
            _uncountedDistance[i] += dz;
            int whole = (int)_uncountedDistance[i];
            if (whole == 0) continue;
            _uncountedDistance[i] -= whole;
            // TotalDistanceMatch, TotalDistanceAll, then each band's Match and All in order.
            LeagueRewards.LeagueType match = LeagueRewards.LeagueType.TotalDistanceMatch + 2 * i;
            LeagueRewards.Instance.AddValue(match, whole);
            LeagueRewards.Instance.AddValue(match + 1, whole);
            if (i == 0) StatisticsData.Instance.AddSdValue(StatisticsData.SDType.TotalDistance, whole);
        }
    }

    void RaiseAbuse(Abuse a)
    {
        if (OnAbuseProbabiltityEvent != null) OnAbuseProbabiltityEvent(a);
    }

    // Running into a barricade wrecks the ride: CoreManager offers the second chance. Driving over a bump (or its
    // empty block) goes to CoreManager.
    void OnTriggerEnter(Collider c)
    {
        if (c.GetComponent<BaricadeCollider>() != null && CoreManager.Instance.CurrentGameState == GameState.Play)
        {
            QuestManager.Instance.CrashedIntoObstacle(ObstacleType.Baricade, (int)_rideDistance);
            CoreManager.Instance.CarCrashed();
            CoreManager.Instance.PlayerWasted();
        }
        Obstacle o = c.GetComponent<Obstacle>();
        if (o != null && (o.Type == ObstacleType.SpeedBump || o.Type == ObstacleType.EmptyBump)) CoreManager.Instance.CarOnBump(o.Type == ObstacleType.EmptyBump);
    }

    // Waiting passengers beside the stopped car walk to it while seats are free.
    void TakePassengers()
    {
        foreach (Passenger p in _nearPassengers)
        {
            if (p.CurrentPassenger != StatePassenger.ReadyForEntering) continue;
            if (MyPassengers.Count + _boardingPassengers.Count >= PassengerAvailbeNumber) return;
            _boardingPassengers.Add(p);
            p.MyPlayer = this;
            p.EnterTheTaxi(OnPassengerEntered);
        }
    }

    // The first passenger who asked leaves once the car stands in the outer lane of the exit side.
    void LetPassengerOut()
    {
        if (WantExitPassengers.Count == 0 || WantExitPassengers[0].Exiting) return;
        int side = CoreManager.Instance.CurrentExitPlanRight ? MyLineController.MyLine.Length - 1 : 0;
        if (MyLineController.CurrentLine != side) return;
        WantExitPassengers[0].ExitTaxi(false);
    }

    void OnPassengerEntered(bool entered, bool withShipment, PassengerType type, Passenger p)
    {
        _boardingPassengers.Remove(p);
        _nearPassengers.Remove(p);
        MyPassengers.Add(p);
        if (MyPassengers.Count > 1) _sharedTrip.UnionWith(MyPassengers);
        QuestManager.Instance.PickedUpPassenger(type, _hornCalled.Remove(p), MyPassengers.Count >= PassengerAvailbeNumber);
        p.OnDisembarkEvent += OnPassengerDisembark;
        CoreManager.Instance.RefreshMirror(MyPassengers);
    }

    void OnPassengerDisembark(Passenger p)
    {
        WantExitPassengers.Add(p);
        if (OnWantToDisembarkEvent != null) OnWantToDisembarkEvent(p);
        CoreManager.Instance.ActivePassengerExitPlan(WantExitPassengers[0]);
    }

    public void UseMeForPassenger(Passenger p)
    {
        if (!_nearPassengers.Contains(p)) _nearPassengers.Add(p);
    }

    public void DontUseMeForPassenger(Passenger p)
    {
        _nearPassengers.Remove(p);
        _hornCalled.Remove(p);
    }

    // A passenger with a shipment stands at the door: the driver may get out to load it, or drive on.
    public void PassengerShipmentWait()
    {
        for (int i = 0; i < _boardingPassengers.Count; i++)
        {
            if (_boardingPassengers[i].WithShipment && !_boardingPassengers[i].ShipmentOk) _shipmentPassenger = _boardingPassengers[i];
        }
        CurrentCarState = CarState.PassengerWithShipmentWaiting;
        CoreManager.Instance.ActiveGetOutButton();
    }

    void LeaveShipmentPassenger()
    {
        if (_shipmentPassenger != null)
        {
            _boardingPassengers.Remove(_shipmentPassenger);
            _shipmentPassenger.Refresh();
            _shipmentPassenger = null;
        }
        CurrentCarState = CarState.Idle;
        CoreManager.Instance.DeActiveGetOutButton();
    }

    // The free door nearest the exit side.
    public Transform GetFreeDoor(Passenger p)
    {
        bool right = CoreManager.Instance.CurrentExitPlanRight;
        Transform door = null;
        for (int i = 0; i < Doors.Length; i++)
        {
            if (_busyDoors.Contains(Doors[i])) continue;
            if (door == null || (right ? Doors[i].position.x > door.position.x : Doors[i].position.x < door.position.x)) door = Doors[i];
        }
        _busyDoors.Add(door);
        return door;
    }

    public void SetFreeDoor(Transform door)
    {
        _busyDoors.Remove(door);
    }

    public void ExitPassneger(Passenger p)
    {
        MyPassengers.Remove(p);
        WantExitPassengers.Remove(p);
        p.OnDisembarkEvent -= OnPassengerDisembark;
        QuestManager.Instance.DropOffPassenger(p.MyType, !_sharedTrip.Remove(p));
        if (WantExitPassengers.Count > 0) CoreManager.Instance.ActivePassengerExitPlan(WantExitPassengers[0]);
        else CoreManager.Instance.DeActivePassengerExitPlan();
    }

    // The ramp throws the car from startZ over distance at jumpSpeed; the controls wait until it lands.
    public void EnterToJumpPos(float jumpSpeed, float startZ, float distance)
    {
        _jumping = true;
        _jumpStartZ = startZ;
        _jumpDistance = distance;
        Speed = jumpSpeed;
        CurrentCarState = CarState.SpeedUp;
        Vector3 p = CarTransform.position;
        p.z = startZ;
        CarTransform.position = p;
        PlayJumpAndMooiiDrvierOrPassengers(true);
        QuestManager.Instance.Jumped();
        LeagueRewards.Instance.AddValue(LeagueRewards.LeagueType.JumpAll);
        LeagueRewards.Instance.AddValue(LeagueRewards.LeagueType.JumpMatch);
    }

    public void PlayJumpAndMooiiDrvierOrPassengers(bool jump)
    {
        BodyAnimator.SetTrigger(jump ? "Jump" : "Mooii");
    }

    public void GetInDriver()
    {
        if (CurrentCarState == CarState.NoDriverInCar)
        {
            CurrentCarState = CarState.Starting;
            Invoke("EngineStarted", EngineStartTime);
        }
        else if (CurrentCarState == CarState.DriverOut)
        {
            CoreManager.Instance.DeactiveDriverCamera();
            if (_shipmentPassenger != null)
            {
                _shipmentPassenger.EnterWithShipment();
                _shipmentPassenger = null;
                CoreManager.Instance.DeActiveGetOutButton();
            }
            CurrentCarState = CarState.Idle;
        }
    }

    void EngineStarted()
    {
        if (CurrentCarState == CarState.Starting) CurrentCarState = CarState.Idle;
    }

    // Only a standing car lets the driver out.
    public void GetOutDriver()
    {
        if (Speed > 0f) return;
        CurrentCarState = CarState.DriverOut;
        CoreManager.Instance.ActiveDriverCamera();
    }

    public void HandBrakeOn()
    {
        if (Speed > 0f) CoreManager.Instance.MakeTireTrail();
        _handBrake = true;
    }

    public void HandBrakeOff()
    {
        _handBrake = false;
    }

    // 1 is one lane right, 2 one lane left; never past the outer lanes.
    public void OnChangeLineClick(int dir)
    {
        if (!Driving()) return;
        if (dir == 1 && MyLineController.CurrentLine < MyLineController.MyLine.Length - 1) MyLineController.CurrentLine++;
        else if (dir == 2 && MyLineController.CurrentLine > 0) MyLineController.CurrentLine--;
    }

    public void AccelerationOn()
    {
        _gas = true;
        _questAccBool = true;
        if (CurrentCarState == CarState.PassengerWithShipmentWaiting) LeaveShipmentPassenger();
    }

    public void AccelerationOff()
    {
        _gas = false;
        _questAccBool = false;
    }

    public void BrakeOn()
    {
        _brake = true;
    }

    public void BrakeOff()
    {
        _brake = false;
    }

    public void OnHornClick_Down()
    {
        _horn = true;
        CoreManager.Instance.OnHornHurryUpCars();
        // Passengers waiting beside the car when the horn sounds board as called by the horn.
        foreach (Passenger p in _nearPassengers)
        {
            if (!_boardingPassengers.Contains(p)) _hornCalled.Add(p);
        }
    }

    public void OnHornClick_Up()
    {
        _horn = false;
    }

    // Second chance: the car stands on the road again with every control released.
    public void RefreshCar()
    {
        _jumping = false;
        _gas = _brake = _handBrake = _horn = false;
        _questAccBool = false;
        Speed = 0f;
        Vector3 p = CarTransform.position;
        p.y = 0f;
        CarTransform.position = p;
        if (Driving()) CurrentCarState = CarState.Idle;
    }

    // The police pull the car over.
    public void PoliceDetectMe()
    {
        _gas = false;
        Speed = 0f;
        CoreManager.Instance.ActiveVisualPolice();
    }
}
