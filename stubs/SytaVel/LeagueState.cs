// Stand-in for the SytaVel league service's LeagueState: what OnPlayerWinInLeague reports about the league.
namespace SytaVel
{
    public enum LeagueState
    {
        Ended
    }
}
