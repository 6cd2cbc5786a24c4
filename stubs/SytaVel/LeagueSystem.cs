// Stand-in for the SytaVel league service: one league held in memory, its players ranked by score, its days on the machine's clock.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SytaVel
{
    public class LeagueSystem
    {
        public class LeaguePlayer
        {
            public int Score;
            internal bool IsLocal;
        }

        public class League
        {
            public List<LeaguePlayer> MyPlayers = new List<LeaguePlayer>();
            internal DateTime Start;
            internal bool Ended;

            internal DateTime End
            {
                get { return Start + Length; }
            }

            public LeaguePlayer GetLocalPlayer()
            {
                return MyPlayers.Find(p => p.IsLocal);
            }

            // Highest score first; equal scores keep their order in MyPlayers.
            internal List<LeaguePlayer> Ranking()
            {
                return MyPlayers.OrderByDescending(p => p.Score).ToList();
            }
        }

        public class TimeService
        {
            // The machine's clock is always at hand, so onError is never called.
            public void GetTime(Action<DateTime> onDone, Action<string> onError)
            {
                onDone(DateTime.Now);
            }
        }

        // How long a league runs: three weekly matches. A test may shorten it to end the running league.
        public static TimeSpan Length = TimeSpan.FromDays(21);
        // After a league ends its table stays current for this long; then the next league starts.
        private static readonly TimeSpan Break = TimeSpan.FromDays(1);

        public static event Action<LeagueState, int> OnPlayerWinInLeague;
        public static event Action OnInitialize;

        private static LeagueSystem _refrence;
        private League _lastLeague;

        public bool IsOnline { get; private set; }
        public League CurrentLeague { get; private set; }
        public TimeService MyTimeService { get; private set; }

        // The service starts on first use, with a league the local player is in; every use first checks the clock.
        public static LeagueSystem Instance
        {
            get
            {
                if (_refrence == null)
                {
                    _refrence = new LeagueSystem();
                    _refrence.MyTimeService = new TimeService();
                    _refrence.CurrentLeague = NewLeague(DateTime.Now);
                    _refrence.IsOnline = true;
                    if (OnInitialize != null)
                    {
                        OnInitialize();
                    }
                }
                _refrence.CheckClock();
                return _refrence;
            }
        }

        public static bool IsParticipating
        {
            get { return Instance.CurrentLeague.GetLocalPlayer() != null; }
        }

        public static bool IsLeagueRunning
        {
            get { return !Instance.CurrentLeague.Ended; }
        }

        public int LeagueDays
        {
            get { return (int)Length.TotalDays; }
        }

        public static void GetRankingTable(Action<List<LeaguePlayer>> onDone)
        {
            onDone(Instance.CurrentLeague.Ranking());
        }

        public static void GetLastLeagueRankingTable(Action<List<LeaguePlayer>> onDone)
        {
            League last = Instance._lastLeague;
            onDone(last == null ? new List<LeaguePlayer>() : last.Ranking());
        }

        // Seconds left in the current league, 0 once it has ended.
        public static void GetTimeToEndOfLeague(Action<double> onDone)
        {
            League league = Instance.CurrentLeague;
            onDone(Math.Max(0, (league.End - DateTime.Now).TotalSeconds));
        }

        // The league's week (0 for its first seven days) that the given time falls in.
        public int GetCurrentWeek(DateTime time)
        {
            return (int)Math.Floor((time - CurrentLeague.Start).TotalDays / 7);
        }

        private static League NewLeague(DateTime start)
        {
            League league = new League();
            league.Start = start;
            LeaguePlayer local = new LeaguePlayer();
            local.IsLocal = true;
            league.MyPlayers.Add(local);
            return league;
        }

        // Ends the league when its time is up, telling the local player's rank; starts the next one after the break.
        private void CheckClock()
        {
            DateTime now = DateTime.Now;
            if (!CurrentLeague.Ended && now >= CurrentLeague.End)
            {
                CurrentLeague.Ended = true;
                LeaguePlayer local = CurrentLeague.GetLocalPlayer();
                if (local != null && OnPlayerWinInLeague != null)
                {
                    OnPlayerWinInLeague(LeagueState.Ended, CurrentLeague.Ranking().IndexOf(local) + 1);
                }
            }
            else if (CurrentLeague.Ended && now >= CurrentLeague.End + Break)
            {
                _lastLeague = CurrentLeague;
                CurrentLeague = NewLeague(now);
            }
        }
    }
}
