using UnityEngine;

/// <summary>
/// The newspaper page of used cars. Clicking an advert buys that car when the coins cover its
/// price.
/// </summary>
public class Rozname : MonoBehaviour
{
    public void OnAgahiClick(int id)
    {
        DataBase.CarItem car = DataBase.Instance.SecondHandCars[id];
        if (MainManager.Instance.Coin < car.Price)
        {
            SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.NotEnoughCoin);
            return;
        }
        MainManager.Instance.Coin -= car.Price;
        DataBase.Instance.PurchasedSecondCar(id);
    }
}
