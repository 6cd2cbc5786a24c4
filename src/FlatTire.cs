/*
 * Drives the flat-tyre mini game through a fixed sequence of steps, each method being the entry
 * point for the next step. Start registers the input cameras, and one second later the PickUpJack
 * step begins. Later steps run when JackFakeInPos, JackUpAndCarUp, EndOpeningNuts, FlatTyreInPos,
 * NewTireOnLent, EndNutsClosing and CarDowned are called in that order. Every transition sets
 * CurrentState and then calls ChangeCamera, which reads the new state, so that order matters.
 * Update shows a hint once the player has been idle for HintMinTime seconds with nothing selected,
 * and Select and UnSelect reset that timer.
 */
using UnityEngine;

public class FlatTire : MonoBehaviour
{
    private static FlatTire _refrence = null;
    public static FlatTire Instance { get { return _refrence; } }

    /// <summary>
    /// Instance points at the last instance to wake; OnDisable destroys this component, so
    /// disabling its object removes the controller.
    /// </summary>
    private void Awake()
    { 
        _refrence = this;
    }

    private void OnDisable()
    {
        Object.Destroy(this);
    }

    public enum MiniGameState
    {
        Start,
        PickUpJack,
        UseJack,
        UseWrench,
        DropFlatTyre,
        UseNewTire,
        PickUpNutAndPutPosWithAchar,
        UseJackToDownedCar,
        EndMiniGame

    }
    public enum Tools
    {
        Wrench,
        FlatTyre,
        Jack,
        Nut
    }
    public Camera[] MyCameras;
    public FlatTyreCameraManager CameraManage;
    private MiniGameState _currentState;
    /// <summary>
    /// The setter only stores the value, since every case of its switch is empty; a state change's
    /// effects come from the step method that sets it.
    /// </summary>
    public MiniGameState CurrentState
    {
        get { return _currentState; }
        set
        {
            _currentState = value;
            switch (_currentState)
            {
                case MiniGameState.Start:
                      break;
                case MiniGameState.PickUpJack:
                     break;
                case MiniGameState.UseJack:
                    break;
                case MiniGameState.UseWrench:
                    break;
                case MiniGameState.DropFlatTyre:
                    break;
                case MiniGameState.UseNewTire:
                    break;
                case MiniGameState.PickUpNutAndPutPosWithAchar:
                    break;
                case MiniGameState.EndMiniGame:
                    break;
                default:
                    break;
            }
        }
    }

    public FlatTureNut[] MyNuts;

    public AnimationCurve HardnessRotateCurve;

    public float MaxFullRotate = 720;

    public FlatTyreScrew[] MyScrews;

    public TutFinger[] MyFingers;

    public Ghoti MyGhoti;

    public FlatTyreMiniGame MyJack;
    public FlatTyreJackModel MyJackFake;

    public JackHint MyJackHint;

    public Transform MyLent;

    public FlatTyreWrench MyWrench;

    public float WrenchMinStampDistance = 2;

    public FlatTireObejct FlatTireBad;

    public float MinStampDistance = 2;
    public NewTire MyNewTire;
    public Transform FlatTyrePos;

    public FlatTyreCameraManager MyCameraManager;

    public Vector2 BoxUiPos;
    public Transform BoxTransform;

    public RectTransform UIBoxPivot;

    public bool Selected;

    public GameObject ObjectSelected;

    /// <summary>
    /// Time of the last select or unselect; it starts at 0, so the first hint can appear as soon as
    /// Time.time exceeds HintMinTime.
    /// </summary>
    float _lastTouch;

    public float HintMinTime = 3;

    public Transform Poooos;

    public RectTransform CanvasRect;

    /// <summary>
    /// Selecting hides any visible hint and suppresses new ones until UnSelect.
    /// </summary>
    public void Select(GameObject g)
    {
        DeactiveHint();
        Selected = true;
        ObjectSelected = g;
        _lastTouch = Time.time;
    }

    public void UnSelect()
    {
        Selected = false;
        ObjectSelected = null;
        _lastTouch = Time.time;
    }

    /// <summary>
    /// Maps viewport 0..1 to canvas coordinates centred on the canvas, using the first camera, e.g.
    /// on a 1080 by 1920 canvas viewport (0.5, 0.5) gives (0, 0) and (1, 1) gives (540, 960).
    /// </summary>
    public Vector2 WorldToScree(Transform transform)
    {
        Vector2 ViewPosition = MyCameras[0].WorldToViewportPoint(transform.position);

        Vector2 ViewPositionCanvas = new Vector2((ViewPosition.x * CanvasRect.sizeDelta.x) - (CanvasRect.sizeDelta.x * 0.5f), (ViewPosition.y * CanvasRect.sizeDelta.y) - (CanvasRect.sizeDelta.y * 0.5f));
        return ViewPositionCanvas;
    }
    
    /// <summary>
    /// Returns the first camera's screen-space point in pixels, with no canvas mapping.
    /// </summary>
    public Vector2 WorldToScree2(Transform transform)
    {
        Vector2 ViewPosition = MyCameras[0].WorldToScreenPoint(transform.position);

        Vector2 ViewPositionCanvas = new Vector2((ViewPosition.x * CanvasRect.sizeDelta.x) - (CanvasRect.sizeDelta.x * 0.5f), (ViewPosition.y * CanvasRect.sizeDelta.y) - (CanvasRect.sizeDelta.y * 0.5f));
        return ViewPosition;
    }

    /// <summary>
    /// Same mapping as WorldToScree but measured from the canvas's bottom-left corner, e.g.
    /// viewport (0.5, 0.5) on 1080 by 1920 gives (540, 960).
    /// </summary>
    public Vector2 WorldToScree3(Transform transform)
    {
        Vector2 ViewPosition = MyCameras[0].WorldToViewportPoint(transform.position);

        Vector2 ViewPositionCanvas = new Vector2((ViewPosition.x * CanvasRect.sizeDelta.x), (ViewPosition.y * CanvasRect.sizeDelta.y));
        return ViewPositionCanvas;
    }

    /// <summary>
    /// Only logs the tool name; every case is empty.
    /// </summary>
    public void PuttingTools(Tools tool)
    {
        Debug.Log("Puted " + tool.ToString());
        switch (tool)
        {
            case Tools.Wrench:
                break;
            case Tools.FlatTyre:
                break;
            case Tools.Jack:
                break;
            case Tools.Nut:
                break;
            default:
                break;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Input is limited to the General UI group, and the mini game's cameras are handed to
        // InputManager, before the first state is set.
        InputManager.SetActiveUIGroups(new UiGroups[] { UiGroups.General });

        InputManager.InputCamerasArr = MyCameras;
        CurrentState = MiniGameState.Start;
        StartingState();
    }
    public void StartingState()
    {
        ChangeCamera();
        // Invoke finds StartingWait by its name as a string, so renaming that method would leave
        // the game stuck in Start without any compile error.
        Invoke("StartingWait", 1);
    }

    void StartingWait()
    {
        StartPickUpJack();
    }

    public void StartPickUpJack()
    {
        CurrentState = MiniGameState.PickUpJack;
        // The fake jack stays visible until JackFakeInPos hides it, and ShowHint uses its
        // transform as the finger's starting point.
        MyJack.ActivePosBox();
        MyJackFake.MyGameObject.SetActive(true);
        ChangeCamera();
    }

    public void JackFakeInPos()
    {
        MyJackFake.MyGameObject.SetActive(false);
        JackUse();
    }

    public void JackUse()
    {
        CurrentState = MiniGameState.UseJack;
        ChangeCamera();
        MyJack.Active(FlatTyreMiniGame.State.JackUp);
    }

    public void JackUpAndCarUp()
    {
        MyJack.SwitchOn = false;
        CurrentState = MiniGameState.UseWrench;
        MyWrench.Active();
        MyGhoti.ChangeLoc(Ghoti.LocState.Inpos);
        ChangeCamera();
        

    }

    public void EndOpeningNuts()
    {
        CurrentState = MiniGameState.DropFlatTyre;

        // Each nut is reset to Closing with zero hardness so the same nuts can be tightened again
        // in the PickUpNutAndPutPosWithAchar step, which ends with EndNutsClosing.
        for (int i = 0; i < MyNuts.Length; i++)
        {
            MyNuts[i].CurrentType = FlatTureNut.OpenClose.Closing;
            MyNuts[i].HardnessValue = 0;
        }

        FlatTireBad.CurrentState = FlatTireObejct.State.Droped;

        MyGhoti.ChangeLoc(Ghoti.LocState.Out);

        // FlatTyrePos is the drop target shown for the old tyre; FlatTyreInPos hides it again.
        FlatTyrePos.gameObject.SetActive(true);

        ChangeCamera();

        MyWrench.Dective();
    }


    public void FlatTyreInPos()
    {
        // The old tyre and its target are hidden before the new tyre appears, so only one tyre is
        // visible at a time.
        FlatTireBad.MyGameObejct.SetActive(false);
        FlatTyrePos.gameObject.SetActive(false);
        MyNewTire.gameObject.SetActive(true);
        CurrentState = MiniGameState.UseNewTire;

        ChangeCamera();
    }

    public void NewTireOnLent()
    {
        // MyGhoti and the wrench return for the tightening pass, mirroring JackUpAndCarUp.
        MyGhoti.ChangeLoc(Ghoti.LocState.Inpos);
        MyWrench.Active();
        CurrentState = MiniGameState.PickUpNutAndPutPosWithAchar;
        ChangeCamera();
    }

    public void EndNutsClosing()
    {
        CurrentState = MiniGameState.UseJackToDownedCar;
        MyWrench.Dective();
        MyGhoti.ChangeLoc(Ghoti.LocState.Out);
        // The jack is reactivated in JackDown mode, and ChangeCamera picks index 2, the same view
        // as UseJack.
        MyJack.Active(FlatTyreMiniGame.State.JackDown);
        ChangeCamera();
    }

    public void CarDowned()
    {
        CurrentState = MiniGameState.EndMiniGame;
        // The jack is switched off and hidden, and ChangeCamera moves to the final view, index 4.
        MyJack.SwitchOn = false;
        MyJack.gameObject.SetActive(false);
        ChangeCamera();
    }


    // Update is called once per frame
    void Update()
    {
        // A hint is only requested while MyFingers[0] is hidden, so a finger that is already
        // showing is not restarted every frame.
        if (Time.time - _lastTouch > HintMinTime && !Selected )
        {
            if( MyFingers[0].MyGameObject.activeSelf == false)
            ShowHint();

        }
    }

    public void ShowHint()
    {
        // Only PickUpJack, UseJack and UseWrench have hints; the other states do nothing.
        switch (CurrentState)
        {
            case MiniGameState.Start:
                break;
            case MiniGameState.PickUpJack:
                MyFingers[0].Active(TutFinger.State.TwoPos, MyJackFake.MyTransfrom, MyJack.MyTransform);
                break;
            case MiniGameState.UseJack:
                MyJackHint.Active(true);
                break;
            case MiniGameState.UseWrench:
                MyFingers[0].Active(TutFinger.State.TwoPos, MyWrench.MyTransform, MyNuts[0].MyTransfrom);
                break;
            case MiniGameState.DropFlatTyre:
                break;
            case MiniGameState.UseNewTire:
                break;
            case MiniGameState.PickUpNutAndPutPosWithAchar:
                break;

            case MiniGameState.EndMiniGame:
                break;
            default:
                break;
        }
    }

    public void DeactiveHint()
    {
        Debug.Log("Deactive");
        MyFingers[0].Dective();
        MyJackHint.Deactive();
    }

    /// <summary>
    /// Camera index per state: Start 0, PickUpJack 1, UseJack and UseJackToDownedCar 2, UseWrench
    /// 3, EndMiniGame 4; DropFlatTyre, UseNewTire and PickUpNutAndPutPosWithAchar keep the current
    /// camera.
    /// </summary>
    public void ChangeCamera()
    {
        switch (CurrentState)
        {
            case MiniGameState.Start:
                MyCameraManager.ChangeCamera(0);
                break;
            case MiniGameState.PickUpJack:
                MyCameraManager.ChangeCamera(1);
                break;
            case MiniGameState.UseJack:
                MyCameraManager.ChangeCamera(2);
                break;
            case MiniGameState.UseWrench:

                MyCameraManager.ChangeCamera(3);
                break;
            case MiniGameState.DropFlatTyre:
                break;
            case MiniGameState.UseNewTire:
                break;
            case MiniGameState.PickUpNutAndPutPosWithAchar:
                break;

            case MiniGameState.EndMiniGame:
                MyCameraManager.ChangeCamera(4);
                break;
            case MiniGameState.UseJackToDownedCar:
                MyCameraManager.ChangeCamera(2);
                break;
            default:
                break;
        }
    }


}
