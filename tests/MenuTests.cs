/*
 * Exercises the menu scene, the SubDialogSystem window and MainManager's coins, quality, tutorial
 * and league results. StartMenu resets the test server and stores a user name before starting the
 * Menu. Text and Open read null while the window is inactive, Answer clicks one of its two
 * buttons, and Show opens a dialog with a custom message and an optional callback. Phone and gift
 * tests go through UserServer.Server, whose registered numbers, gift codes and title data decide
 * each reply, and they wait half a second for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using SytaVel;
using UnityEngine;
using VelmeRel;
using Xunit;

namespace Tests
{
    // Popup dialogs, the menu, and the main manager's coins and settings.
    public class MenuTests : GameTest
    {
        // The Menu as the example opens it (from the Loader: the logo page), for a player with that name.
        void StartMenu(string name = "Reza")
        {
            // The reset keeps numbers, gifts and title data from an earlier test out of this one.
            // The name must be stored before the Menu starts, because the opening panel depends on
            // it.
            UserServer.Server.Reset();
            PlayerPrefs.SetString("UserName", name);
            Game.Start("Menu");
            Host.RunSeconds(0.5f);
        }

        static SubDialogWindow Window => SubDialogSystem.Instance.myWindow;
        /// <summary>
        /// A hidden window reads as null, so an assert on Text also checks that the window is open.
        /// </summary>
        static string Text => Window.gameObject.activeSelf ? Window.Message1Text.text : null;
        static SubDialogTypes? Open => Window.gameObject.activeSelf ? SubDialogSystem.Instance.CurrentSubDialog : null;
        static int Coin => MainManager.Instance.Coin;

        static void Answer(bool yes) => Play.Do(yes ? "click SubDialog Positive_Click" : "click SubDialog Negative_Click");

        static void Show(SubDialogTypes type, Action<bool> callback = null) => SubDialogSystem.Instance.ShowSubDialog(type, "custom", "", callback);

        [Fact]
        public void QueuedDialogIsShownWhenTheOpenOneHidesAndAnsweredUnderItsType()
        {
            StartMenu();
            Play.Do("click MenuScene ChangePanel FirstPage");
            Play.Do("key Escape");
            Assert.Equal("؟ﯽﺸﺑ ﺝﺭﺎﺧ ىﺍﻮﺧ ﯽﻣ", Text);
            // The sign-out click queues its message behind the open exit question, which stays the
            // shown dialog.
            Play.Do("click MenuScene Alraren_OnSignOutClick");
            Play.Do("wait 0.5");
            Assert.Equal(SubDialogTypes.Exit, Open);
            // No to quitting reveals the queued sign-out message, which hides its Yes button.
            Answer(false);
            Assert.Equal(".ﺪﺷ ﻮﻐﻟ ﺎﻤﺷ ﺖﯾﻮﻀﻋ ﺖﯿﻘﻓﻮﻣ ﺎﺑ", Text);
            Assert.False(Window.YesButton.activeSelf);
            // Positive on that message closes it without quitting, because the answer is handled
            // under the message's own type and not the exit question's.
            Answer(true);
            Assert.Null(Open);
            Assert.False(Application.QuitRequested);
            Play.Do("key Escape");
            Answer(true);
            Assert.True(Application.QuitRequested);
        }

        // Back held for three frames asks once, and from the car select only goes back.
        [Fact]
        public void HeldBackOpensOneExitDialog()
        {
            StartMenu();
            Play.Do("click MenuScene ChangePanel FirstPage", "key Escape 3");
            Answer(false);
            Assert.Null(Open);
            // From car selection the same held key only returns to the first page and opens
            // nothing.
            Play.Do("click MenuScene ChangePanel SelectCar", "key Escape 3");
            Assert.Equal(UIPanel.FirstPage, MenuScene.Instance.CurrentPanel);
            Assert.Null(Open);
        }

        // A dialog service woken while another still runs takes over when the other is switched off, and
        // it alone answers the window.
        [Fact]
        public void ANewDialogServiceTakesOverAndAloneAnswers()
        {
            StartMenu();
            SubDialogSystem first = SubDialogSystem.Instance;
            // The new service shares the first one's window. After the first is disabled, Instance
            // is still set, and a Positive click reaches the new dialog's callback without
            // requesting a quit.
            SubDialogSystem second = Game.Add<SubDialogSystem>("SubDialogSystem2");
            second.myWindow = first.myWindow;
            Host.RunFrames(1);
            first.enabled = false;
            Host.RunFrames(1);
            // Unity's overloaded != treats a destroyed object as null, so this checks a live
            // instance.
            Assert.True(SubDialogSystem.Instance != null);
            bool answered = false;
            Show(SubDialogTypes.CustomMessage, yes => answered = yes);
            Answer(true);
            Assert.True(answered);
            Assert.False(Application.QuitRequested);
        }

        [Fact]
        public void DiallingAFriendsNumberOnTheFirstPageSendsTheRequest()
        {
            StartMenu();
            UserServer.Server.Register("Sara", 1234567);
            Play.Do("click MenuScene ChangePanel FirstPage");
            // 0934 plus seven digits sends a friend request. The wait panel shows at once and
            // clears when the reply comes half a second later.
            Play.Do("click Phone Dial 09341234567");
            Assert.True(MenuScene.Instance.PhonePleaseWait.activeSelf);
            Play.Do("wait 0.5");
            Assert.False(MenuScene.Instance.PhonePleaseWait.activeSelf);
            Assert.Equal(".ﺪﺷ ﻡﺎﺠﻧﺍ", Text);
            Assert.Contains("4", Window.Message2Text.text);
            // The server records the friend's seven digits under the player's own number, 1000000.
            Assert.Equal(new[] { 1234567 }, UserServer.Server.FriendNumbers(1000000));
        }

        [Fact]
        public void CoinsEarnedAndSpent()
        {
            StartMenu();
            List<int> told = new List<int>();
            // ChangeCoin reports the new total after each change: 1000 + 300 gives 1300, then 1300
            // - 700 gives 600.
            MainManager.Instance.ChangeCoin += told.Add;
            Assert.Equal(1000, Coin);
            MainManager.Instance.EarnCoin(300);
            MainManager.Instance.Coin -= 700;
            Assert.Equal(new[] { 1300, 600 }, told);
            Assert.Equal(600, PlayerPrefs.GetInt("Coin", 0));
            // Only earning counts toward EarnMoney quests, so the 700 spent leaves their progress
            // at 300.
            Assert.Equal(300f, Enumerable.Range(0, 3).Select(i => QuestManager.Instance[i]).Where(q => q.type == QuestType.EarnMoney).Sum(q => q.ProgressFloat));
        }

        [Fact]
        public void AnswersDoWhatTheirTypeSays()
        {
            StartMenu();
            bool? got = null;
            Show(SubDialogTypes.CustomMessage, b => got = b);
            Answer(true);
            Assert.True(got);

            // Yes to NotEnoughCoin opens the coin store only once the Markets value is set below.
            Show(SubDialogTypes.NotEnoughCoin);
            Answer(true);
            Assert.False(CoinSystem.Instance.MyCoinStore.gameObject.activeSelf);
            Alraren.Instance.Market = Markets.Irancell;
            Show(SubDialogTypes.NotEnoughCoin);
            Answer(true);
            Assert.True(CoinSystem.Instance.MyCoinStore.gameObject.activeSelf);

            Show(SubDialogTypes.SuccesfullInstallingAdsForCoin);
            Answer(false);
            Show(SubDialogTypes.SuccesfullWatchingAdsForCoin);
            Answer(true);
            Show(SubDialogTypes.LeagueWinnig);
            Answer(true);
            // The three reward messages add 5400 to the starting 1000, as the expected sum is
            // written.
            Assert.Equal(1000 + 300 + 100 + 5000, Coin);

            Show(SubDialogTypes.AvialbeMissionUpdatGame);
            Answer(true);
            // Yes on the update notice opens one store page, which Application.OpenedUrls records.
            Assert.Equal(new[] { "bazaar://details?id=taxi.game" }, Application.OpenedUrls);

            int quest = -1;
            // The handler gets the slot held in CurrentSkipQuest together with the answer, and -2
            // would mark a No.
            SubDialogSystem.Instance.OnEndQuestQuestion += (q, yes) => quest = yes ? q : -2;
            MainManager.Instance.CurrentSkipQuest = 2;
            Show(SubDialogTypes.BuyQuestSlutQuestion);
            Answer(true);
            Assert.Equal(2, quest);

            // No to leaving the tutorial resumes play: the time scale goes from 0 back to 1 and
            // the window closes.
            Time.timeScale = 0f;
            Show(SubDialogTypes.WantExitTutorial);
            Answer(false);
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(Open);
        }

        [Theory]
        [InlineData(SubDialogTypes.WantToExitGamePlayToMenu, Scenes.Menu)]
        [InlineData(SubDialogTypes.WantToExitGamePlayToStore, Scenes.Store)]
        public void LeavingTheRideLoadsTheSceneAtNormalSpeedOnYes(SubDialogTypes type, Scenes scene)
        {
            StartMenu();
            MenuScene before = MenuScene.Instance;
            // With time stopped, No keeps it stopped. Yes restores time and loads the scene, so
            // the old MenuScene is destroyed and compares equal to null.
            Time.timeScale = 0f;
            Show(type);
            Answer(false);
            Assert.Equal(0f, Time.timeScale);
            Show(type);
            Answer(true);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(scene, SceneLoader.Instance.CurrentScene);
            Assert.True(before == null);
        }

        [Fact]
        public void PhoneTakes0934AndSevenDigitsAndShowsEachServerAnswer()
        {
            StartMenu();
            UserServer.Server.Register("Sara", 1234567);
            UserServer.Server.Register(string.Empty, 7654321);
            UserServer.Server.Register("Ali", 1000001);
            UserManager.Instance.MaxPhoneNumber = 1;
            Play.Do("click MenuScene ChangePanel FirstPage");
            // Ten digits, twelve digits and an 11-digit number starting 0912 are each refused
            // before any request, with no wait panel and no dialog.
            foreach (string number in new[] { "0934123456", "093412345678", "09121234567" })
            {
                Play.Do("click Phone Dial " + number);
                Play.Do("wait 0.5");
                Assert.False(MenuScene.Instance.PhonePleaseWait.activeSelf);
                Assert.Null(Open);
            }

            Play.Do("click Phone Dial 09341234567");
            // Cancelling during the wait hides the cancel object, and the late reply opens
            // nothing.
            Play.Do("click MenuScene OnPleaseWaitCancellClick");
            Assert.False(MenuScene.Instance.PleaseWaitCancellObj.activeSelf);
            Play.Do("wait 0.5");
            Assert.Null(Open);

            // Each seven-digit tail after 0934 draws a different server reply, from a registered
            // number, an unknown one, the player's own, one registered with an empty name, and one
            // that meets MaxPhoneNumber of 1.
            var answers = new Dictionary<string, SubDialogTypes>
            {
                { "1234567", SubDialogTypes.ServerThisNumberUsed }, { "9999999", SubDialogTypes.ServerNumberNotFind },
                { "1000000", SubDialogTypes.ServerYourNumberInput }, { "7654321", SubDialogTypes.ServerNoAvailbeNumber },
                { "1000001", SubDialogTypes.ServerMineFully }
            };
            foreach (var answer in answers)
            {
                Play.Do("click Phone Dial 0934" + answer.Key);
                Play.Do("wait 0.5");
                Assert.Equal(answer.Value, Open);
                Answer(true);
            }
        }

        [Theory]
        [InlineData(-1, 250), InlineData(-2, 0), InlineData(11, 0), InlineData(12, 0), InlineData(13, 0), InlineData(14, 0), InlineData(15, 0), InlineData(16, 0)]
        public void CollectedGiftGivesItsCategoryOnce(int category, int item)
        {
            StartMenu();
            DataBase db = DataBase.Instance;
            // Category -1 gives coins (250 here, so 1250), -2 gives ad removal, 11 a driver, 12 a
            // car, 13 to 15 one purchase each, and 16 all three. Dialling twice checks the gift is
            // given only once.
            UserServer.Server.GiftCodes["SOLDATRO"] = new[] { category, item };
            Play.Do("click MenuScene ChangePanel FirstPage");
            Play.Do("click Phone Dial SOLDATRO");
            Play.Do("click Phone Dial SOLDATRO");
            Assert.Equal(category == -1 ? 1250 : 1000, Coin);
            Assert.Equal(category == -2, db.AdsClear.Purchased);
            Assert.Equal(category == 11, db.Drivers[3].Purchased);
            Assert.Equal(category == 12 ? 1 : 0, PlayerInformation.Instance.PlayerCar.Count(c => c.MyType == CarType.PersonalChevroletCamaro));
            Assert.Equal(category == 13 || category == 16, db.GetOutDriver.Purchased);
            Assert.Equal(category == 14 || category == 16, db.HandBrake.Purchased);
            Assert.Equal(category == 15 || category == 16, db.PlusPassenger.Purchased);
        }

        [Fact]
        public void MenuOpenedAgainCountsAGiftOnceAndStillAnswersThePhone()
        {
            StartMenu();
            // Leaving for the Store and coming back builds a new Menu. The gift must still count
            // once, 1000 + 500 = 1500, and the phone must still show the server reply.
            SceneLoader.Instance.Load(Scenes.Store);
            Host.RunFrames(2);
            SceneLoader.Instance.Load(Scenes.Menu);
            Host.RunFrames(2);
            UserServer.Server.GiftCodes["SOLDATRO"] = new[] { -1, 500 };
            Play.Do("click MenuScene ChangePanel FirstPage");
            Play.Do("click Phone Dial SOLDATRO");
            Assert.Equal(1500, Coin);
            Play.Do("click Phone Dial 09341000000");
            Play.Do("wait 0.5");
            Assert.Equal(SubDialogTypes.ServerYourNumberInput, Open);
        }

        [Fact]
        public void PanelIsLoginWithoutNameLogoFromTheLoaderElseFirstPage()
        {
            // An empty name opens the login page, where Escape asks nothing.
            StartMenu(string.Empty);
            Assert.Equal(UIPanel.LoginPage, MenuScene.Instance.CurrentPanel);
            Play.Do("key Escape");
            Assert.Null(Open);

            StartMenu();
            Assert.Equal(UIPanel.LogoPage, MenuScene.Instance.CurrentPanel);
            Play.Do("click MenuScene ChangePanel SelectCar");
            Play.Do("key Escape");
            Assert.Equal(UIPanel.FirstPage, MenuScene.Instance.CurrentPanel);
            Assert.Null(Open);

            // Loading the Menu again, not from the loader, goes straight to the first page.
            SceneLoader.Instance.Load(Scenes.Menu);
            Host.RunFrames(2);
            Assert.Equal(UIPanel.FirstPage, MenuScene.Instance.CurrentPanel);
            Assert.True(MenuScene.Instance.FirstPagePanel.activeInHierarchy);
        }

        [Fact]
        public void FirstPageShowsMissionNoticeRateButtonAndRatePageByTheirRules()
        {
            StartMenu();
            MenuScene menu = MenuScene.Instance;
            UserServer.Server.TitleData["misionAvailbe"] = "1";
            UserServer.Server.TitleData["misionAvailbeUpdateName"] = "v2";
            // With TP at 300 and no rating yet, the first page hides the mission notice, shows an
            // animated rate button, opens the rate page after 2.5 seconds and sets LastSuggestTime
            // to 1.
            PlayerPrefs.SetFloat("TP", 5 * 60f);
            Play.Do("click MenuScene ChangePanel FirstPage");
            Assert.False(menu.AvailbeMissionObj.activeSelf);
            Assert.True(menu.RateButtonObj.activeSelf && menu.RateButtonAnimator.enabled);
            Play.Do("wait 2.5");
            Assert.True(menu.RateDialog.activeSelf);
            Assert.Equal(1, MainManager.Instance.LastSuggestTime);

            // Once rated, the mission notice shows its update name and the rate button stays but
            // stops animating. Once the rated version is the running one, the button goes.
            PlayerPrefs.SetInt("IsRated", 1);
            Play.Do("click MenuScene ChangePanel FirstPage");
            Assert.Equal("v2", menu.AvailbeMissionObjText.text);
            Assert.True(menu.AvailbeMissionObj.activeSelf);
            Assert.True(menu.RateButtonObj.activeSelf && !menu.RateButtonAnimator.enabled);

            PlayerPrefs.SetString("RatedVersion", Application.version);
            Play.Do("click MenuScene ChangePanel FirstPage");
            Assert.False(menu.RateButtonObj.activeSelf);
        }

        [Fact]
        public void DailyRewardIsCheckedOnTheFirstPageWhenItsFeatureIsOn()
        {
            StartMenu();
            MainManager.Instance.ShowDailyRewardEid = true;
            FeaturesSystem.Instance.CurrentFeatures.DailyReward = false;
            // The first pass has the feature off and gives nothing. Later passes have it on, and
            // the reward comes once, since the coins after the third pass equal those after the
            // second.
            for (int i = 0; i < 3; i++)
            {
                Play.Do("click MenuScene ChangePanel FirstPage");
                Play.Do("wait 2.5");
                Assert.Equal(i == 0 ? 1000 : 1000 + DailyRewardSystem.Instance.RewardCoin, Coin);
                FeaturesSystem.Instance.CurrentFeatures.DailyReward = true;
            }
        }

        [Fact]
        public void MapTextureComesFromResourcesWhenPresent()
        {
            StartMenu();
            Material map = MenuScene.Instance.MainMaterial;
            Assert.Same(Resources.Load("Textures/MapTexture1"), map.mainTexture);
            // With the asset removed, SetDefualtTextures finds nothing to load and leaves
            // mainTexture null.
            Resources.Assets.Remove("Textures/MapTexture1");
            map.mainTexture = null;
            MenuScene.Instance.SetDefualtTextures();
            Assert.Null(map.mainTexture);
        }

        [Fact]
        public void CoinsStayAtOrAbove0AndADropInTheMapShowsTheGamePlayCoin()
        {
            StartMenu();
            // Taking 100 from 1000 neither goes below 0 nor shows the board. With Map available
            // and the saved key deleted, a larger drop stops at 0 and shows the coin board.
            MainManager.Instance.Coin -= 100;
            Assert.False(CoinSystem.Instance.CoinBoard.activeSelf);
            SceneLoader.Instance.AvailbeScene = Scenes.Map;
            PlayerPrefs.DeleteKey("Coin");
            MainManager.Instance.Coin -= 5000;
            Assert.Equal(0, Coin);
            Assert.True(CoinSystem.Instance.CoinBoard.activeSelf);
        }

        [Fact]
        public void QualityAndTutorial()
        {
            StartMenu();
            MainManager main = MainManager.Instance;
            Assert.Equal(2, QualitySettings.GetQualityLevel());
            // Setting n maps to a quality level: 0 gives 6, 1 gives 2 and 2 gives 5. Counting down
            // ends on 6, which the next start keeps.
            int[] levels = { 6, 2, 5 };
            for (int n = 2; n >= 0; n--)
            {
                main.ChangeQualitySetting(n);
                Assert.Equal(levels[n], QualitySettings.GetQualityLevel());
            }

            // Here the tutorial is refused before any play is counted, at level 1, and once
            // TutorialShowed is set.
            Assert.False(main.CanPlayTutorial());
            StatisticsData.Instance.AddSdValue(StatisticsData.SDType.PlayCount);
            Assert.True(main.CanPlayTutorial());
            Application.version = "124";
            UserManager.Instance.MyUsers.Level = 1;
            Assert.False(main.CanPlayTutorial());
            UserManager.Instance.MyUsers.Level = 0;
            Assert.True(main.CanPlayTutorial());
            main.TutorialShowed = true;
            Assert.False(main.CanPlayTutorial());

            Game.Start("Menu");
            Assert.Equal(6, QualitySettings.GetQualityLevel());
        }

        [Fact]
        public void EndedLeagueSavesItsRankingAndTheMenuShowsItAndTheWinnersReward()
        {
            StartMenu();
            List<bool> wins = new List<bool>();
            MainManager.Instance.OnEndLeague += (state, win) => wins.Add(win);
            TimeSpan length = LeagueSystem.Length;
            try
            {
                // Ends the league (an ended one first gives way to a new one).
                LeagueSystem.Length = TimeSpan.FromDays(-2);
                for (int i = 0; i < 2 && wins.Count == 0; i++)
                    LeagueSystem.GetTimeToEndOfLeague(seconds => { });
            }
            finally
            {
                LeagueSystem.Length = length;
            }
            // One callback with a win and a ranking of 1 must follow, and the end page must show.
            Assert.Equal(new[] { true }, wins);
            Assert.Equal(1, MainManager.Instance.LeagueEndedRanking);
            Assert.True(MenuScene.Instance.MyLeagueEndPageUi.MyGameObject.activeSelf);
            Play.Do("click LeagueEndPage OnClickOk");
            Assert.True(MenuScene.Instance.MyLeagueRewardPageUI.MyGameObject.activeSelf);
            Play.Do("click LeagueRewardPage Take_Click");
            Assert.False(MainManager.Instance.PlayerWinInLeague);
            // Taking the reward clears PlayerWinInLeague, and Yes on its dialog raises coins from
            // 1000 to 6000.
            Answer(true);
            Assert.Equal(6000, Coin);
        }
    }
}
