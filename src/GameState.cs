// Play is first: CoreManager starts in the default state.
public enum GameState
{
    Play,
    Pause,
    PurchaseQuestion,
    Repechage,
    GameOver,
    Telegram,
    Quest,
    EndOfLeague,
    RankingTable,
    EasterEgg
}
