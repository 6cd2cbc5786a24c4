/*
 * Active stores the consumable and the car, shows the matching title and the price, then opens the
 * page. Repair_Click charges that price, refills the stored car, closes the page and notifies
 * listeners. Price multiplies a NecessaryInfo base price by the car's own ratio and truncates the
 * result.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Offers to renew one consumable of one of the player's cars for coins. Titles is indexed by
// Consumables. A repair fills the consumable to 100 and raises OnRefresh.
public class RepairPageUI : MonoBehaviour
{
    private static RepairPageUI _refrence;
    public static RepairPageUI Instance { get { return _refrence; } }

    /// <summary>
    /// Raised after a repair, once the page has closed, so listeners can redraw with the new value.
    /// </summary>
    public event Action OnRefresh;

    public GameObject MyGameObject;
    public GameObject[] Titles;
    public Text PriceText;
    private Consumables _consumable;
    private DataBase.CarItem _car;

    void Awake()
    {
        _refrence = this;
    }

    public void Active(Consumables c, int carNumber)
    {
        _consumable = c;
        // carNumber indexes PlayerInformation.PlayerCar, and the car object itself is kept, so the
        // repair goes to that car even if the list changes afterwards.
        _car = PlayerInformation.Instance.PlayerCar[carNumber];
        for (int i = 0; i < Titles.Length; i++)
        {
            Titles[i].SetActive(i == (int)c);
        }
        PriceText.text = MathHelper.GetStringWithComma(Price());
        MyGameObject.SetActive(true);
    }

    /// <summary>
    /// The base price times the car's ratio, truncated toward zero: an OilPrice of 150 with a ratio
    /// of 1.25 gives 187.
    /// </summary>
    private int Price()
    {
        switch (_consumable)
        {
            case Consumables.Oil:
                return (int)(NecessaryInfo.Instance.OilPrice * _car.OilPriceRatio);
            case Consumables.Pile:
                return (int)(NecessaryInfo.Instance.PilePrice * _car.PilePriceRatio);
            case Consumables.Tire:
                return (int)(NecessaryInfo.Instance.TirePrice * _car.TirePriceRatio);
            // Any consumable other than Oil, Pile or Tire is priced as a brake pad.
            default:
                return (int)(NecessaryInfo.Instance.BreakePadPrice * _car.BreakePadPriceRatio);
        }
    }

    public void Repair_Click()
    {
        // The price is worked out again from the _consumable and _car that Active set, rather than
        // read back from the text.
        int price = Price();
        // When coins are short, only the not-enough-coin dialog shows: the page stays open and
        // nothing is charged.
        if (MainManager.Instance.Coin < price)
        {
            SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.NotEnoughCoin);
            return;
        }
        MainManager.Instance.Coin -= price;
        switch (_consumable)
        {
            case Consumables.Oil:
                _car.OilValue = 100;
                break;
            case Consumables.Pile:
                _car.PileValue = 100;
                break;
            case Consumables.Tire:
                _car.TireValue = 100;
                break;
            // This matches Price's default branch, so the item that is charged and the item that
            // is refilled are always the same.
            default:
                _car.BreakePadValue = 100;
                break;
        }
        Close_Click();
        if (OnRefresh != null)
            OnRefresh();
    }

    public void Close_Click()
    {
        MyGameObject.SetActive(false);
    }
}
