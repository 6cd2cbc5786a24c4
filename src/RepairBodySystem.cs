using System;
using UnityEngine;

// Body repair of the player's cars: accepted for the price of the car's damage, the car is in the
// repair shop for RepairSeconds from RepairingBodySetTime and comes back at full health.
public class RepairBodySystem : MonoBehaviour
{
    private static RepairBodySystem _refrence;
    public static RepairBodySystem Instance { get { return _refrence; } }

    public DataBase.CarItem CurrentCar;
    public GameObject MyGameObject;
    public long RepairSeconds = 1800;

    void Awake()
    {
        _refrence = this;
    }

    private static long Now
    {
        get { return PlayerInformation.Instance.ConvertToSecond(DateTime.Now.Ticks); }
    }

    public void Accept()
    {
        int price = CurrentCar.RepairBodyPrice();
        if (MainManager.Instance.Coin < price)
        {
            SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.NotEnoughCoin);
            return;
        }
        MainManager.Instance.Coin -= price;
        CurrentCar.RepairingBodySetTime = Now;
        CurrentCar.CurrentAvailblity = DataBase.CarAvailblity.Repairing;
        Close();
    }

    public void Close()
    {
        MyGameObject.SetActive(false);
    }

    void Update()
    {
        foreach (DataBase.CarItem car in PlayerInformation.Instance.PlayerCar)
        {
            if (car.CurrentAvailblity == DataBase.CarAvailblity.Repairing && Now - car.RepairingBodySetTime >= RepairSeconds)
            {
                car.Health = 100;
                car.CurrentAvailblity = DataBase.CarAvailblity.Usable;
            }
        }
    }
}
