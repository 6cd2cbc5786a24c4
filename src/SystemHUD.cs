/*
 * Switches the ride's overlay pages. Each HUD-state setter stores its value and turns its page on
 * for one state only, so the getter returns the last value set. Pause_Click and Resume_Click only
 * set CoreManager's game state; the pause button and page change only when CurrentPauseHUDState is
 * set. The Telegram and quest-done flags read and write their objects' own active state.
 */
using UnityEngine;

// The pages over the ride: pause, second chance, game over, the Telegram (newspaper ad) page and
// the quest-done panel, each shown as its state says.
public class SystemHUD : MonoBehaviour
{
    public GameObject PauseButton;
    public GameObject PausePage;
    public GameObject RepechagePage;
    public GameObject GameOverPage;
    public GameObject LeagueLoadingPage;
    public GameObject TelegramPage;
    public GameObject QuestDonePanel;
    public EasterEggRewardUIBase MyEasterEggGiftPage;
    public GameOverEndOfLeague EndOfLeaguePage;
    public GameOverLeagueTableUi LeageRankingPage;

    public bool TelegramActive
    {
        // activeSelf is the object's own flag, so this can read true while a parent object is
        // inactive.
        get { return TelegramPage.activeSelf; }
        set { TelegramPage.SetActive(value); }
    }

    public bool QuestDonePanelActive
    {
        get { return QuestDonePanel.activeSelf; }
        set { QuestDonePanel.SetActive(value); }
    }

    // The pause button and the pause page's resume button.
    public void Pause_Click()
    {
        CoreManager.Instance.CurrentGameState = GameState.Pause;
    }

    public void Resume_Click()
    {
        CoreManager.Instance.CurrentGameState = GameState.Play;
    }

    /// <summary>
    /// Starts at the enum's default (0) without touching any object, so the pages stay as the scene
    /// left them until the first set.
    /// </summary>
    private PauseHUDState _pause;
    public PauseHUDState CurrentPauseHUDState
    {
        get { return _pause; }
        set
        {
            _pause = value;
            // Resume shows only the pause button and Pause shows only the page; any other value
            // hides both.
            PauseButton.SetActive(value == PauseHUDState.Resume);
            PausePage.SetActive(value == PauseHUDState.Pause);
        }
    }

    private RepechageHUDState _repechage;
    public RepechageHUDState CurrentRepechageHUDState
    {
        get { return _repechage; }
        set
        {
            _repechage = value;
            // Only Show turns the page on; any other value hides it, and the game-over page below
            // works the same way.
            RepechagePage.SetActive(value == RepechageHUDState.Show);
        }
    }

    private GameOverHUDState _gameOver;
    public GameOverHUDState CurrentGemeOverHUDState
    {
        get { return _gameOver; }
        set
        {
            _gameOver = value;
            GameOverPage.SetActive(value == GameOverHUDState.Show);
        }
    }
}
