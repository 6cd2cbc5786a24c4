using System;
using UnityEngine;

/// <summary>
/// The game's league rules: the matches of a league (one active per week), the rewards, and the
/// values the ride reports for each LeagueType.
/// </summary>
public class LeagueRewards : MonoBehaviour
{
    public enum LeagueType
    {
        PassengerPickUpMatch,
        PassengerPickUpAll,
        PassengerDropMatch,
        passengerDropAll,
        MooiiMatch,
        MooiiAll,
        JumpMatch,
        JumpAll,
        ScarePeapleMatch,
        ScarePeapleAll,
        TotalDistanceMatch,
        TotalDistanceAll,
        TotalDistanceOverSpeed30Match,
        TotalDistanceOverSpeed30All,
        TotalDistanceOverSpeed40Match,
        TotalDistanceOverSpeed40All,
        TotalDistanceOverSpeed50Match,
        TotalDistanceOverSpeed50All,
        TotalDistanceOverSpeed60Match,
        TotalDistanceOverSpeed60All,
        TotalDistanceOverSpeed70Match,
        TotalDistanceOverSpeed70All
    }

    [Serializable]
    public class LeagueMatch
    {
        public string AlertTitle;
        public string FarsiTitle;
        public LeagueType Type;
        public bool IsAll;
    }

    private static LeagueRewards _refrence = null;

    public static LeagueRewards Instance
    {
        get { return _refrence; }
    }

    public LeagueMatch[] LeagueMatchs;
    // Indexes into LeagueMatchs of the matches of the league's weeks 1 to 3.
    public int CurrentLeagueMatchActive1;
    public int CurrentLeagueMatchActive2;
    public int CurrentLeagueMatchActive3;
    public string daysTextFormat;
    public int[] Rewards;

    public event Action<LeagueType, int> OnAddValue;

    void Awake()
    {
        _refrence = this;
    }

    public void AddValue(LeagueType type, int value = 1)
    {
        if (OnAddValue != null)
            OnAddValue(type, value);
    }

    /// <summary>
    /// Gives the index into LeagueMatchs of this week's match, by the league's clock; a week past
    /// the third gives 0.
    /// </summary>
    public void GetLeagueMatchActive(Action<int> onDone)
    {
        SytaVel.LeagueSystem.Instance.MyTimeService.GetTime(t =>
        {
            switch (SytaVel.LeagueSystem.Instance.GetCurrentWeek(t))
            {
                case 0:
                    onDone(CurrentLeagueMatchActive1);
                    break;
                case 1:
                    onDone(CurrentLeagueMatchActive2);
                    break;
                case 2:
                    onDone(CurrentLeagueMatchActive3);
                    break;
                default:
                    onDone(0);
                    break;
            }
        }, null);
    }
}
