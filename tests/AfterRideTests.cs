/*
 * Plays the end of a ride and the menu through Play.Do command strings, then checks CoreManager
 * state, UI texts and values saved in PlayerData and PlayerPrefs. StartRide and StartMenu set
 * saved values before their scene starts. core keeps the CoreManager of the latest ride and is
 * reassigned when the league test reloads the map. The egg tests open the gift page through
 * EndWithEggs and claim eggs one at a time, and the draw test seeds the random generator and
 * checks the gift bands by counting.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using Servers;
using UnityEngine;
using UnityEngine.UI;
using VelmeRel;
using Xunit;
using static CoreManager;
using Gift = CoreManager.GiftBase;

namespace Tests
{
    // After a ride: easter-egg gifts, league pages and alerts, extra rewards and friend gifts.
    public class AfterRideTests : GameTest
    {
        /// <summary>
        /// Expected ClaimText values: Take for a gift that is given, NoProblem when the egg holds
        /// Nothing.
        /// </summary>
        const string Take = "ﺖﻓﺎﯾﺭﺩ";
        const string NoProblem = "ﻩﺭﺍﺪﻧ ﻝﺎﻜﺷﺍ";

        CoreManager core;

        void StartRide()
        {
            // Set before Game.Start so the Map scene starts with one earlier ride counted; the
            // wait lets the driver get in.
            PlayerData.SetFloat("SD" + StatisticsData.SDType.PlayCount, 1f);
            Game.Start("Map");
            core = CoreManager.Instance;
            Play.Do("click GamePlayHUD GetInDriver_Up", "wait 0.5");
        }

        void StartMenu()
        {
            // Clears numbers, friends and gifts left by earlier tests; the user name is saved
            // before the menu starts.
            UserServer.Server.Reset();
            PlayerPrefs.SetString("UserName", "Reza");
            Game.Start("Menu");
            Play.Do("wait 0.5");
        }

        // The ride ends with these eggs met; the gift page opens.
        EasterEggRewardUI[] EndWithEggs(int count)
        {
            // Marks egg indexes 0 to count-1 as met; PlayerWasted ends the ride and
            // CheckEasterEggGiftAvailbe opens the page whose eggs are returned.
            for (int i = 0; i < count; i++)
                Play.Do("click CoreManager AddEasterNumber " + i);
            Play.Do("click CoreManager PlayerWasted", "click CoreManager CheckEasterEggGiftAvailbe");
            return core.MySystemHUD.MyEasterEggGiftPage.MyEggs.ToArray();
        }

        [Fact]
        public void EggsOfTheRideOpenOneAtATimeAndTheLastClaimGoesOnToTheGameOver()
        {
            StartRide();
            EasterEggRewardUI[] eggs = EndWithEggs(3);
            Assert.Equal(GameState.EasterEgg, core.CurrentGameState);
            // The eggs are laid out 40 apart, starting from x 0.
            Assert.Equal(new[] { 0f, 40f, 80f }, eggs.Select(e => e.MyRectTransform.anchoredPosition.x));

            // Two clicks in a row: only the first egg opens, while the second keeps its button
            // enabled and stays blank.
            Play.Do("click " + eggs[1].name + " OnClick", "click " + eggs[2].name + " OnClick");
            Assert.False(eggs[1].MyButton.enabled);
            Assert.True(eggs[2].MyButton.enabled);
            Assert.Equal("", eggs[2].ItemText.text);
            Play.Do("wait 1");
            // After a second the opened egg sits at the centre, scaled by 3, with the claim button
            // shown.
            Assert.Equal(Vector2.zero, eggs[1].MyRectTransform.anchoredPosition);
            Assert.Equal(3f, eggs[1].MyRectTransform.localScale.x);
            Assert.True(Play.Shown("ClaimButton"));
            Assert.Equal(eggs[1].MyGift.Type == Gift.Nothing ? NoProblem : Take, Play.Text("ClaimText"));

            // Egg 1 is open already, and eggs 0 and 2 are opened before their claims. Each claim
            // hides its egg, and after the last one the page closes into the game over.
            foreach (int i in new[] { 1, 0, 2 })
            {
                if (i != 1)
                    Play.Do("click " + eggs[i].name + " OnClick", "wait 1");
                Assert.True(Play.Shown("EasterEggView"));
                Play.Do("click EasterEggPage OnCorrectClick");
                Assert.False(eggs[i].gameObject.activeSelf);
            }
            Assert.False(Play.Shown("EasterEggView"));
            Assert.Equal(GameState.GameOver, core.CurrentGameState);
            Assert.True(Play.Shown("GameOverPage"));
        }

        // The ride's time is saved at its game over, counted once, and the menu then suggests rating.
        [Fact]
        public void TimePlayedIsSavedAtGameOverAndTheMenuThenSuggestsRating()
        {
            PlayerPrefs.SetFloat("TP", 280f);
            StartRide();
            Play.Do("wait 20", "click CoreManager PlayerWasted", "wait 1", "click CoreManager CheckEasterEggGiftAvailbe");
            Assert.Equal(GameState.GameOver, core.CurrentGameState);
            // The save is the old 280 plus the ride's whole Time.time; precision 0 compares whole
            // seconds.
            Assert.Equal(280f + Time.time, PlayerPrefs.GetFloat("TP", 0f), 0);
            Host.RunSeconds(10f);
            // Ten more seconds add only 10 to the saved total, so the ride's time isn't counted
            // again.
            Assert.Equal(PlayerPrefs.GetFloat("TP", 0f) + 10f, MainManager.Instance.TotalTimePlayed, 0);

            Game.Start("Menu");
            // The rate dialog shows 2.5 s after the first page opens.
            Play.Do("click MenuScene ChangePanel FirstPage", "wait 2.5");
            Assert.True(Play.Shown("RateDialog"));
        }

        [Fact]
        public void TheClaimGrantsTheGiftTheEggShows()
        {
            StartRide();
            EasterEggRewardUI[] eggs = EndWithEggs(4);
            int coins = MainManager.Instance.Coin;
            EasterGift[] gifts =
            {
                new EasterGift { Type = Gift.Coin, Value = 700 },
                new EasterGift { Type = Gift.RepairConsmer, RepairConsumables = Consumables.Tire },
                new EasterGift { Type = Gift.Decoration, DecorationGifted = DataBase.DecorationsType.Radio },
                new EasterGift { Type = Gift.Nothing }
            };
            string[] shows = { "Coins 700", "Tyre", "Radio 1", "Nothing" };
            for (int i = 0; i < 4; i++)
            {
                Play.Do("click " + eggs[i].name + " OnClick");
                // Set right after the click, while the egg is still blank, so the revealed text is
                // this gift's.
                eggs[i].Show(gifts[i]);
                Play.Do("wait 1");
                Assert.Equal(shows[i], eggs[i].ItemText.text);
                Assert.Equal(i == 3 ? NoProblem : Take, Play.Text("ClaimText"));
                Play.Do("click EasterEggPage OnCorrectClick");
            }
            // Only the coin egg adds coins; the tyre, the radio and Nothing add none.
            Assert.Equal(coins + 700, (int)MainManager.Instance.Coin);
            // The tyre is counted under its own EasterEgg key, and radio item 1 is bought and made
            // current.
            Assert.Equal(1, PlayerData.GetInt("EasterEgg" + Consumables.Tire, 0));
            Assert.True(DataBase.Instance.DRadio[1].Purchased);
            Assert.Equal(1, DataBase.Instance.CurrentDRadio);
            Assert.False(Play.Shown("EasterEggView"));
        }

        [Fact]
        public void GiftDrawKeepsItsBandsAndGivesNoDecorationWithoutStock()
        {
            StartRide();
            DataBase db = DataBase.Instance;
            // Seeds the engine's generator so the draws below start from the same state each run.
            Random.InitState(11);
            List<EasterGift> drawn = null;
            int Draw(Gift type) => drawn.Count(g => g.Type == type);
            drawn = Enumerable.Range(0, 2000).Select(i => core.GetEasterGift()).ToList();
            List<int> coins = drawn.Where(g => g.Type == Gift.Coin).Select(g => g.Value).Distinct().OrderBy(v => v).ToList();
            // Range(5, 15) is 5 to 19, so coin gifts take every value from 500 to 1900 in steps of
            // 100.
            Assert.Equal(Enumerable.Range(5, 15).Select(v => v * 100), coins);
            Assert.Equal(4, drawn.Where(g => g.Type == Gift.RepairConsmer).Select(g => g.RepairConsumables).Distinct().Count());
            // Counts rounded to the nearest hundred out of 2000: about 50% coins, 20% nothing, 20%
            // repair items and 10% decorations.
            Assert.Equal(new[] { 1000, 400, 400, 200 }, new[] { Gift.Coin, Gift.Nothing, Gift.RepairConsmer, Gift.Decoration }
                .Select(t => (int)System.Math.Round(Draw(t) / 100.0) * 100));

            // Only the radio has an item left after the current one; then none has.
            db.CurrentDChairCover = db.CurrentDBogir = db.CurrentDMirror = db.CurrentDDFarmon = 2;
            drawn = Enumerable.Range(0, 1000).Select(i => core.GetEasterGift()).ToList();
            Assert.Equal(new[] { DataBase.DecorationsType.Radio }, drawn.Where(g => g.Type == Gift.Decoration).Select(g => g.DecorationGifted).Distinct());
            db.CurrentDRadio = 2;
            drawn = Enumerable.Range(0, 1000).Select(i => core.GetEasterGift()).ToList();
            // With the radio at 2 as well no decoration is left, and coins come out between 480
            // and 630 of 1000 draws.
            Assert.Equal(0, Draw(Gift.Decoration));
            Assert.InRange(Draw(Gift.Coin), 480, 630);
        }

        // A ride loaded again; only its own manager follows the league's values.
        [Fact]
        public void LeagueValuesOfTheActiveTypeShowQueuedAlertsCountingUp()
        {
            StartRide();
            CoreManager first = core;
            first.CurrentLeagueType = LeagueRewards.LeagueType.MooiiMatch;
            first.CurrentLeagueAlertState = LeagueAlertsState.Alert;
            SceneLoader.Instance.Load(Scenes.Map);
            // Two frames let the load finish, so CoreManager.Instance then gives the reloaded
            // ride's manager.
            Host.RunFrames(2);
            core = CoreManager.Instance;
            Play.Do("click GamePlayHUD GetInDriver_Up", "wait 0.5");
            // As the ride's Start sets the alert up when online (HasConnection looks www.google.com up).
            core.LeagueAlertLeagueMatch = LeagueRewards.Instance.LeagueMatchs[1];
            core.CurrentLeagueType = LeagueRewards.LeagueType.MooiiMatch;
            core.CurrentLeagueAlertState = LeagueAlertsState.Alert;
            core.MyGamePlayHUD.MyLeagueAlert.MyGameObject.SetActive(true);
            LeagueAlert alert = core.MyGamePlayHUD.MyLeagueAlert;
            // A value for JumpMatch, a type other than the alert's MooiiMatch.
            LeagueRewards.Instance.AddValue(LeagueRewards.LeagueType.JumpMatch, 5);

            Play.Do("click CoreManager Mooooiii true", "click CoreManager Mooooiii false");
            Assert.Equal("Mooii", Play.Text("LeagueAlertTitle"));
            // The number starts at 1 with the ding and reaches 2 a second later, and the alert is
            // off 1.1 s after that.
            Assert.Equal("1", Play.Text("LeagueAlertNumber"));
            Assert.True(alert.DingAudio.isPlaying);
            Play.Do("wait 1");
            Assert.Equal("2", Play.Text("LeagueAlertNumber"));
            Play.Do("wait 1.1");
            Assert.Equal(LeagueAlert.State.Off, alert.CurrentState);
            // The new manager's base score is 2 while the first one's stays 0, so the replaced
            // manager no longer follows the league.
            Assert.Equal(2, core.StartBaseLeagueScore);
            Assert.Equal(0, first.StartBaseLeagueScore);
        }

        [Fact]
        public void GameOverRankingShowsThePlayersAndTheWeeksTitleThenCloseGoesOn()
        {
            StartRide();
            // The star is filled in as 21, and the title is split at the space after "ab" with its
            // second half shown first.
            LeagueRewards.Instance.LeagueMatchs[0].FarsiTitle = "most ab in * days";
            if (MainManager.Instance.HasConnection())
                Play.Do("click CoreManager GoGameOverStaff2");
            else
            {
                // The online branch of GoGameOverStaff2 while the league runs.
                core.CurrentGameState = GameState.RankingTable;
                // Closing the page runs this callback, which moves the game to GameOver as checked
                // at the end.
                core.MySystemHUD.LeageRankingPage.Acitve(() => core.CurrentGameState = GameState.GameOver);
            }
            Assert.True(Play.Shown("LeagueRankingView"));
            Assert.False(Play.Shown("RankingLoading"));
            Assert.Equal("1. 0", Play.Text("RankingRow1"));
            Assert.Equal(" in 21 days" + System.Environment.NewLine + "most ab", Play.Text("RankingDesc"));
            Play.Do("click LeagueRankingPage Close");
            Assert.False(Play.Shown("LeagueRankingView"));
            Assert.Equal(GameState.GameOver, core.CurrentGameState);
        }

        /// <summary>
        /// A space with a digit on either side is passed over: "ab 12 cd ef" splits only before
        /// "ef", while every space in "go 3 4 5 x" touches a digit, so that title stays one line.
        /// </summary>
        [Theory]
        [InlineData("ab 12 cd ef", " ef|ab 12 cd")]
        [InlineData("go 3 4 5 x", "go 3 4 5 x")]
        public void RankingTitleSplitsAtAMiddleSpaceWithNoDigitBeside(string title, string shown)
        {
            StartRide();
            LeagueRewards.Instance.LeagueMatchs[0].FarsiTitle = title;
            core.MySystemHUD.LeageRankingPage.Acitve(() => { });
            Assert.Equal(shown.Replace("|", System.Environment.NewLine), Play.Text("RankingDesc"));
        }

        [Fact]
        public void EndedLeaguePageOfTheGameOverLeadsToTheMenusRankingAndOnlyAFirstRankGetsTheReward()
        {
            // Saved before the ride starts: the league has ended, with the player second.
            PlayerData.SetInt("LeagueManagerLeagueEnded", 1);
            PlayerData.SetInt("LeagueEndedRanking", 2);
            StartRide();
            if (MainManager.Instance.HasConnection())
                Play.Do("click CoreManager GoGameOverStaff2");
            else
            {
                // The online branch of GoGameOverStaff2 once the league has ended.
                core.CurrentGameState = GameState.EndOfLeague;
                core.MySystemHUD.EndOfLeaguePage.Active(() => core.CurrentGameState = GameState.GameOver);
            }
            // ShowResult loads the menu, where the league end panel is open.
            Play.Do("click EndOfLeaguePage ShowResult", "wait 0.5");
            Assert.NotNull(MenuScene.Instance);
            Assert.True(Play.Shown("LeagueEndPanel"));
            Assert.Equal("1. 0", Play.Text("LeagueRow1"));
            Assert.False(MainManager.Instance.LeagueEnded);
            Play.Do("click LeagueEndPage OnClickOk");
            Assert.False(Play.Shown("LeagueEndPanel"));
            // Rank 2 gets no reward panel after OK.
            Assert.False(Play.Shown("LeagueRewardPanel"));
        }

        [Fact]
        public void AFullGoalIsClaimedOnceAndShowsItsReward()
        {
            // A distance of 500000.4 fills the distance goal; 120 watched ads leave 80 for the
            // driver goal.
            PlayerData.SetFloat("SD" + StatisticsData.SDType.TotalDistance, 500000.4f);
            PlayerData.SetFloat("SD" + StatisticsData.SDType.WatchAdVideo, 120f);
            StartMenu();
            int cars = PlayerInformation.Instance.PlayerCar.Count;
            Play.Do("click GiftBase Active false");
            Assert.True(Play.Shown("DistanceFull"));
            Assert.True(Play.Shown("NazarDriverNonFull"));
            Assert.Equal("80", Play.Text("NazarDriverLeft"));

            // Claiming twice adds one car, so a goal pays once.
            Play.Do("click DistanceWindow OnClickCorrect", "click DistanceWindow OnClickCorrect");
            Assert.Equal(cars + 1, PlayerInformation.Instance.PlayerCar.Count);
            Assert.Equal("ﻚﯿﺳﻼﻛ ﺰﻨﺑ", Play.Text("ThingName"));
            // Raising the ad count to 200 (120 + 80) fills the driver goal, whose claim buys
            // driver 4.
            PlayerData.SetFloat("SD" + StatisticsData.SDType.WatchAdVideo, 200f);
            Play.Do("click GiftBase Close", "click GiftBase Active false", "click NazarDriverWindow OnClickCorrect");
            Assert.True(DataBase.Instance.Drivers[4].Purchased);
        }

        [Fact]
        public void RemainingTextHasCommasAndTheBarIsCurrentOverMaxOf350Capped()
        {
            StartMenu();
            ExtraRewardWindow w = ExtraRewards.Instance.DistanceExtraWindow;
            // Remaining is 500000 - 1234 = 498766, shown with commas; the bar is 350 * 1234 /
            // 500000 = 0.8638 wide.
            w.Init(1234, 500000, false);
            Assert.Equal("498,766", w.CurrentValueText.text);
            Assert.Equal(0.8638f, w.GreenBarRectTransform.sizeDelta.x, 3);
            // 900 over 200 would give 1575, so the bar is capped at 350; with true the tick shows
            // and the full mark doesn't.
            w.Init(900, 200, true);
            Assert.Equal(350f, w.GreenBarRectTransform.sizeDelta.x);
            Assert.True(w.TickObj.activeSelf);
            Assert.False(w.FullObj.activeSelf);
        }

        [Fact]
        public void MembershipGrantsTheCarAndDriverOnceAndItsLossTakesThemBack()
        {
            // StandInServer is set as paid, and its LastCode is later typed in as the confirmation
            // code.
            StandInServer.Paid = true;
            Alraren.PhoneNumber = "09121234567";
            StartMenu();
            int cars = PlayerInformation.Instance.PlayerCar.Count;
            Play.Do("click MenuScene Alraren_OnSignInClick", "click MenuScene Alraren_Buy", "wait 0.1");
            Play.Do("type CodeInput " + StandInServer.LastCode, "click Alraren ConfirmCode", "wait 0.2");
            Play.Dismiss();
            Assert.Equal(PlayerInformation.Instance.LastMakedCarName, ExtraRewards.Instance.AlrarenBenzName);
            Assert.Equal(cars + 1, PlayerInformation.Instance.PlayerCar.Count);
            Assert.True(DataBase.Instance.Drivers[4].Purchased);

            // A fresh Menu start doesn't grant the car again.
            Game.Start("Menu");
            Play.Do("wait 0.5");
            Assert.Equal(cars + 1, PlayerInformation.Instance.PlayerCar.Count);

            // Signing out removes the car and driver and clears the car name and
            // BenzClassicCorrected.
            Play.Do("click MenuScene Alraren_OnSignOutClick", "wait 0.2");
            Assert.Equal(cars, PlayerInformation.Instance.PlayerCar.Count);
            Assert.Equal("none", ExtraRewards.Instance.AlrarenBenzName);
            Assert.False(DataBase.Instance.Drivers[4].Purchased);
            Assert.False(ExtraRewards.Instance.BenzClassicCorrected);
        }

        [Fact]
        public void PhoneTabShowsTheFriendGiftsAndAUsedOnesFriend()
        {
            StartMenu();
            Play.Do("click GiftBase Active true");
            Assert.True(Game.Get<Button>("PhoneGiftButton").interactable);
            // Only slot 0 shows its arrows while no friend gift has come.
            Assert.Equal(new[] { true, false, false }, new[] { 0, 1, 2 }.Select(i => Play.Shown("Gift" + i + "Arrows")));

            int mine = PlayerData.GetInt("UserPhoneNumber", 0);
            // Register keeps a nonzero number as given. FriendRequest from that number adds its
            // name to the player's gifts, and would return 7 and add nothing if the player's
            // number had no named owner.
            UserServer.Server.Register("Sara", 1234567);
            UserServer.Server.FriendRequest(1234567, mine, 5);
            // Closing and reopening reloads the gifts: slot 0 is marked used and the arrows move
            // to slot 1.
            Play.Do("click GiftBase Active false", "click GiftBase Active true");
            Assert.False(Play.Shown("ExtraRewardsPanel"));
            Assert.True(Play.Shown("Gift0Used"));
            Assert.Equal(new[] { false, true, false }, new[] { 0, 1, 2 }.Select(i => Play.Shown("Gift" + i + "Arrows")));
            // Slot 1 has no gift, so no user page opens; slot 0 shows the sender's name.
            Play.Do("click Gift1 OnClick");
            Assert.False(Play.Shown("UserInformationPage"));
            Play.Do("click Gift0 OnClick");
            Assert.Equal("Sara", Play.Text("UserInformationName"));

            // Dropping the registered phone disables the phone gift button within the 0.1 s wait.
            UserManager.Instance.RegisteredPhone = false;
            Play.Do("wait 0.1");
            Assert.False(Game.Get<Button>("PhoneGiftButton").interactable);
            // Close also hides the user page opened from a gift.
            Play.Do("click GiftBase Close");
            Assert.False(Play.Shown("GiftViewPage"));
            Assert.False(Play.Shown("UserInformationPage"));
        }
    }
}
