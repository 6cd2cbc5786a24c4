using UnityEngine;
using UnityEngine.UI;

// Asks, with the ride paused, to buy the feature the player just tried: WantId 0 the hand brake,
// 1 getting the driver out, 2 one more passenger seat. Either answer goes back to the ride.
public class PurchaseQuestionGamePlayUi : MonoBehaviour
{
    public static int WantId;

    public GameObject MyGameObejct;
    public Text NameText;
    public Text PriceText;

    private DataBase.StoreItem Item
    {
        get
        {
            switch (WantId)
            {
                case 0:
                    return DataBase.Instance.HandBrake;
                case 1:
                    return DataBase.Instance.GetOutDriver;
                default:
                    return DataBase.Instance.PlusPassenger;
            }
        }
    }

    // WantId is set after the page is shown, so the texts follow it every frame.
    void Update()
    {
        NameText.text = Item.FarsiName;
        PriceText.text = MathHelper.GetStringWithComma(Item.Price);
    }

    public void Buy_Click()
    {
        DataBase.StoreItem item = Item;
        if (MainManager.Instance.Coin < item.Price)
        {
            SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.NotEnoughCoin);
            return;
        }
        MainManager.Instance.Coin -= item.Price;
        item.Purchased = true;
        Close_Click();
    }

    public void Close_Click()
    {
        MyGameObejct.SetActive(false);
        CoreManager.Instance.CurrentGameState = GameState.Play;
    }
}
