/*
 * Turns UI button calls into C# events, each raised only when it has subscribers. It also switches
 * the state panels and the get out and get in buttons for whoever drives the ride. Setting
 * CurrentGamePlayHUDState leaves only the panel at that state's index active. The HUD keeps no
 * input state of its own, so holding, release and cancel handling are all up to the listeners.
 */
using System;
using UnityEngine;

// The driving controls. StatePanels[i] is shown while the HUD state is (GamePlayHUDState)i (none
// for Hide). Each button calls its Down/Up (and Cancel when the pointer leaves while pressed).
public class GamePlayHUD : MonoBehaviour
{
    /// <summary>
    /// Events come in Down/Up pairs; hand brake and get out also have a Cancel event, while get in
    /// and the arrows have none.
    /// </summary>
    public event Action OnBrakeButtonDownEvent;
    public event Action OnBrakeButtonUpEvent;
    public event Action OnGasAccButtonDownEvent;
    public event Action OnGasAccButtonUpEvent;
    public event Action OnHornButtonDownEvent;
    public event Action OnHornButtonUpEvent;
    public event Action OnHandBrakeButtonDownEvent;
    public event Action OnHandBrakeUpButtonEvent;
    public event Action OnHandBrakeCancellButtonEvent;
    public event Action OnGetOutDriverButtonDownEvent;
    public event Action OnGetOutDrivetButtonUpEvent;
    public event Action OnGetOutDriverCancellButtonEvent;
    public event Action OnGetInDriverButtonDownEvent;
    public event Action OnGetInDriverButtonUpEvent;
    public event Action OnLeftArrowButtonClickDownEvent;
    public event Action OnLeftArrowButtonClickUpEvent;
    public event Action OnRightArrowButtonClickDownEvent;
    public event Action OnRightArrowButtonClickUpEvent;

    public GameObject[] StatePanels;
    public GameObject GetOutButton;
    public GameObject GetInButton;
    public GameObject LeagueTotalDistanceObj;
    public LeagueAlert MyLeagueAlert;
    public CloudMessage MyCloudMessage;

    private GamePlayHUDState _state;
    public GamePlayHUDState CurrentGamePlayHUDState
    {
        get { return _state; }
        set
        {
            _state = value;
            for (int i = 0; i < StatePanels.Length; i++)
            {
                // Example: Normal has value 1, so StatePanels[1] stays active and panels 0, 2, 3
                // and on are switched off.
                StatePanels[i].SetActive(i == (int)value);
            }
        }
    }

    public void SetActiveGetOutButton()
    {
        GetOutButton.SetActive(true);
    }

    public void SetDeActiveGetOutButton()
    {
        GetOutButton.SetActive(false);
    }

    /// <summary>
    /// Shows only the get in button; the get out button is left as it is and is switched by its own
    /// pair of methods.
    /// </summary>
    public void DriverNearTheCar()
    {
        GetInButton.SetActive(true);
    }

    public void DriverNotNearTheCar()
    {
        GetInButton.SetActive(false);
    }

    /// <summary>
    /// Passing the delegate as a parameter means the null check and the call use the same
    /// reference, so a listener removed in between cannot cause a null call.
    /// </summary>
    private static void Raise(Action a)
    {
        if (a != null)
            a();
    }

    public void Brake_Down()
    {
        Raise(OnBrakeButtonDownEvent);
    }

    public void Brake_Up()
    {
        Raise(OnBrakeButtonUpEvent);
    }

    public void GasAcc_Down()
    {
        Raise(OnGasAccButtonDownEvent);
    }

    public void GasAcc_Up()
    {
        Raise(OnGasAccButtonUpEvent);
    }

    public void Horn_Down()
    {
        Raise(OnHornButtonDownEvent);
    }

    public void Horn_Up()
    {
        Raise(OnHornButtonUpEvent);
    }

    public void HandBrake_Down()
    {
        Raise(OnHandBrakeButtonDownEvent);
    }

    public void HandBrake_Up()
    {
        Raise(OnHandBrakeUpButtonEvent);
    }

    /// <summary>
    /// Raises its own event rather than the Up event, so listeners get a release and a pointer
    /// leaving as different calls.
    /// </summary>
    public void HandBrake_Cancel()
    {
        Raise(OnHandBrakeCancellButtonEvent);
    }

    public void GetOutDriver_Down()
    {
        Raise(OnGetOutDriverButtonDownEvent);
    }

    public void GetOutDriver_Up()
    {
        Raise(OnGetOutDrivetButtonUpEvent);
    }

    public void GetOutDriver_Cancel()
    {
        Raise(OnGetOutDriverCancellButtonEvent);
    }

    /// <summary>
    /// Get in has no Cancel method, so a pointer leaving it while pressed raises nothing here.
    /// </summary>
    public void GetInDriver_Down()
    {
        Raise(OnGetInDriverButtonDownEvent);
    }

    public void GetInDriver_Up()
    {
        Raise(OnGetInDriverButtonUpEvent);
    }

    public void LeftArrow_Down()
    {
        Raise(OnLeftArrowButtonClickDownEvent);
    }

    public void LeftArrow_Up()
    {
        Raise(OnLeftArrowButtonClickUpEvent);
    }

    public void RightArrow_Down()
    {
        Raise(OnRightArrowButtonClickDownEvent);
    }

    public void RightArrow_Up()
    {
        Raise(OnRightArrowButtonClickUpEvent);
    }
}
