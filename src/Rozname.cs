using UnityEngine;

/// <summary>
/// The newspaper page of used cars. Clicking an advert buys that car when the coins cover its
/// price.
/// </summary>
public class Rozname : MonoBehaviour
{
    public AgahiButton[] MyAgahis;

    // One advert a used car; Start runs after DataBase has loaded the market.
    void Start()
    {
        for (int i = 0; i < MyAgahis.Length && i < DataBase.Instance.SecondHandCars.Length; i++)
        {
            MyAgahis[i].Init(i, this);
        }
    }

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
        // Shows the advert as sold.
        MyAgahis[id].Init(id, this);
    }
}
