using System;
using UnityEngine;
using UnityEngine.UI;

// Renews one consumable of the ride's car with a free repair won from an easter egg (saved by
// PlayerInformation as "EasterEgg" + type); pressable while one is left.
public class EasterEggConsumableRepairButton : MonoBehaviour
{
    public event Action<Consumables> OnRepair;

    public Consumables Type;
    public Button MyButton;

    private int Left
    {
        get { return PlayerData.GetInt("EasterEgg" + Type, 0); }
    }

    void Update()
    {
        MyButton.interactable = Left > 0;
    }

    public void Repair_Click()
    {
        if (Left <= 0)
            return;
        PlayerInformation.Instance.SetEasterEggConsumbaleNumber(Type, Left - 1);
        DataBase.CarItem car = MainManager.Instance.CurrentMacth.Car;
        switch (Type)
        {
            case Consumables.Oil:
                car.OilValue = 100;
                break;
            case Consumables.Pile:
                car.PileValue = 100;
                break;
            case Consumables.Tire:
                car.TireValue = 100;
                break;
            default:
                car.BreakePadValue = 100;
                break;
        }
        if (OnRepair != null)
            OnRepair(Type);
    }
}
