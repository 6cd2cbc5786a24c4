using UnityEngine;

/// <summary>
/// The newspaper page of used cars. Clicking an advert buys that car when the coins cover its
/// price.
/// </summary>
public class Rozname : MonoBehaviour
{
    public AgahiButton[] MyAgahis;

    DataBase.CarItem[] _shown;

    // One advert a used car of the market as it is while the page is seen; DataBase rebuilds the
    // market a second after a new day starts.
    void Update()
    {
        if (_shown == DataBase.Instance.SecondHandCars)
            return;
        _shown = DataBase.Instance.SecondHandCars;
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
