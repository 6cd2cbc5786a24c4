using UnityEngine;
using UnityEngine.UI;

// The coin board (player's coins) and the coin store.
public class CoinSystem : MonoBehaviour
{
    private static CoinSystem _refrence = null;
    public static CoinSystem Instance { get { return _refrence; } }

    public CoinStore MyCoinStore;
    public GameObject CoinBoard;
    public Text CoinText;
    public float GamePlayShowTime = 2f;

    private bool _boardShown;

    void Awake()
    {
        _refrence = this;
    }

    // MainManager tells the new total after asking for the board, so the text follows the change itself.
    void Start()
    {
        MainManager.Instance.ChangeCoin += c => CoinText.text = c.ToString();
    }

    public void SetStateCoinBoard(bool show)
    {
        _boardShown = show;
        CoinBoard.SetActive(show);
        RefreshText();
    }

    // The store has one page, the coin shop, so the state only names it.
    public void ShowStore(CoinStore.CoinStoreState state)
    {
        MyCoinStore.gameObject.SetActive(true);
    }

    // Shows the new total for a moment during the ride, then puts the board back as it was set.
    public void ShowGamePlayCoin()
    {
        RefreshText();
        CoinBoard.SetActive(true);
        Invoke("HideGamePlayCoin", GamePlayShowTime);
    }

    void HideGamePlayCoin()
    {
        CoinBoard.SetActive(_boardShown);
    }

    void RefreshText()
    {
        int coin = MainManager.Instance.Coin;
        CoinText.text = coin.ToString();
    }
}
