/*
 * These tests drive the menu's subscription flow with scripted clicks, typing and waits, while
 * StandInServer issues codes, decides whether billing is paid and answers the time. The
 * constructor fixes the server's clock to Day, and the saved prefs key AlrarenLastReward holds the
 * day-of-year of the last reward, which the tests rewrite to simulate missed days. OpenMenu must
 * run before SignIn, whose clicks need the menu scene loaded. OnReward reports how many days each
 * reward covered.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Example;
using Servers;
using UnityEngine;
using VelmeRel;
using Xunit;

namespace Tests
{
    public class SubscriptionTests : GameTest
    {
        /// <summary>
        /// Only the tail of the shown subscription message has to match this text, since it is
        /// checked with EndsWith, while the daily reward text is compared whole.
        /// </summary>
        const string Subscribed = " ﺖﯿﻘﻓﻮﻣ ﺎﺑ ﺎﻤﺷ";
        const string DailyReward = "ﺎﻤﺷ ﻪﻧﺍﺯﻭﺭ ﻩﺰﯾﺎﺟ";

        // The menu with a saved number; the operator's status has been answered.
        void OpenMenu()
        {
            Alraren.PhoneNumber = "09121234567";
            Game.Start("Menu");
            Play.Do("wait 0.2");
        }

        void SignIn(string code = null)
        {
            // The code panel must be showing before anything is typed, hence the wait and the
            // assert.
            Play.Do("click MenuScene Alraren_OnSignInClick", "click MenuScene Alraren_Buy", "wait 0.1");
            Assert.True(Play.Shown("CodePanel"));
            // With no argument the code the server issued last is typed, so sign-in succeeds; any
            // other string, such as "0", enters a wrong code.
            Play.Do("type CodeInput " + (code ?? StandInServer.LastCode), "click Alraren ConfirmCode", "wait 0.2");
        }

        // The sign-in and sign-out buttons sit on the first page, behind the login page while no name is set.
        static bool Button(string name)
        {
            // activeSelf reads the button's own flag and ignores its parents, so the check holds
            // even while the page holding it is hidden.
            return Host.Find(name).activeSelf;
        }

        // The time service answers a fixed day, so the reward days hold whatever the machine's date.
        static readonly DateTime Day = new DateTime(2026, 6, 15, 12, 0, 0, DateTimeKind.Utc);

        public SubscriptionTests()
        {
            // xUnit builds a new instance for every test, so each test starts with the server's
            // clock on Day.
            StandInServer.UtcNow = Day;
        }

        static int Today
        {
            // This is the same day-of-year number the game stores under AlrarenLastReward, so
            // Today - 3 stands for three missed days.
            get { return Day.DayOfYear; }
        }

        [Fact]
        public void SubscribingWithPaidBillingGivesTheDailyRewardOnceADay()
        {
            OpenMenu();
            Assert.True(Button("SignInAlraren"));
            StandInServer.Paid = true;
            // Coins are read before signing in so the grant can be checked as one
            // AlrarenRewardCoin added.
            int coins = MainManager.Instance.Coin;
            SignIn();

            Assert.True(Alraren.IsRegisteredViaStore);
            Assert.True(Button("SignOutKelid"));
            Assert.False(Button("SignInAlraren"));
            Assert.EndsWith(Subscribed, Play.Text("Message1"));
            Play.Do("click SubDialog Positive_Click");
            Assert.Equal(DailyReward, Play.Text("Message1"));
            Play.Do("click SubDialog Positive_Click");
            Assert.Equal(coins + MainManager.Instance.AlrarenRewardCoin, (int)MainManager.Instance.Coin);

            // A second call on the same day shows no dialog and leaves the coins unchanged.
            Alraren.GiveRewardConsideringTime();
            Play.Do("wait 0.2");
            Assert.False(Play.Shown("SubDialog"));
            Assert.Equal(coins + MainManager.Instance.AlrarenRewardCoin, (int)MainManager.Instance.Coin);
        }

        [Fact]
        public void WrongCodeAsksAgainAndUnpaidBillingGrantsNothing()
        {
            OpenMenu();
            SignIn("0");
            // A wrong code makes the server send a new one, so it is read straight away for the
            // retry.
            string resent = StandInServer.LastCode;
            Assert.True(Play.Shown("CodePanel"));
            Assert.Equal(": ﺪﯿﯾﺎﻤﻧ ﺩﺭﺍﻭ ﺍﺩﺪﺠﻣ ﺍﺭ ﺪﮐ . ﺖﺳﺍ ﻩﺎﺒﺘﺷﺍ ﺪﮐ", Play.Text("CodeLabel"));
            Assert.Equal(string.Empty, Game.Get<UnityEngine.UI.InputField>("CodeInput").text);

            // The correct code closes the panel, but without paid billing nothing is registered
            // and no dialog appears.
            Play.Do("type CodeInput " + resent, "click Alraren ConfirmCode", "wait 0.2");
            Assert.False(Play.Shown("CodePanel"));
            Assert.False(Alraren.IsRegistered);
            Assert.False(Play.Shown("SubDialog"));
            Assert.True(Button("SignInAlraren"));
        }

        [Fact]
        public void RewardDaysFirstTimeSameDayAndSeveralCapped()
        {
            OpenMenu();
            var days = new List<int>();
            Alraren.OnReward += d => days.Add(d);

            // With no reward saved yet, one day is given and Today is stored.
            Alraren.GiveRewardConsideringTime();
            Play.Do("wait 0.2");
            Assert.Equal(new[] { 1 }, days);
            Assert.Equal(Today, ObscuredPrefs.GetInt("AlrarenLastReward"));

            Alraren.GiveRewardConsideringTime();
            Play.Do("wait 0.2");
            Assert.Equal(new[] { 1 }, days);

            // Three missed days still give one day while not subscribed; compare the subscribed
            // test below, which gets 3.
            ObscuredPrefs.SetInt("AlrarenLastReward", Today - 3);
            Alraren.GiveRewardConsideringTime();
            Play.Do("wait 0.2");
            Assert.Equal(new[] { 1, 1 }, days);

            // No answer from the time service, and one day is given anyway.
            Game.Start("Menu");
            StandInServer.Stop();
            // Handlers are attached again after each Game.Start; if the earlier one still fired as
            // well, each reward would be added twice and the count would not match.
            Alraren.OnReward += d => days.Add(d);
            Alraren.GiveRewardConsideringTime();
            Play.Do("wait 0.2");
            Assert.Equal(new[] { 1, 1, 1 }, days);
        }

        [Fact]
        public void OpeningTheMenuSubscribedRewardsEveryMissedDay()
        {
            StandInServer.Paid = true;
            OpenMenu();
            SignIn();
            ObscuredPrefs.SetInt("AlrarenLastReward", Today - 3);

            Game.Start("Menu");
            var days = new List<int>();
            // Attached before the wait, so the reward the menu gives on load after the time answer
            // is caught.
            Alraren.OnReward += d => days.Add(d);
            Play.Do("wait 0.2");
            Assert.True(Button("SignOutKelid"));
            Assert.Equal(new[] { 3 }, days);

            // The last reward on 30 December counts on 2 January.
            StandInServer.UtcNow = new DateTime(2027, 1, 2, 12, 0, 0, DateTimeKind.Utc);
            ObscuredPrefs.SetInt("AlrarenLastReward", new DateTime(2026, 12, 30).DayOfYear);
            Game.Start("Menu");
            Alraren.OnReward += d => days.Add(d);
            Play.Do("wait 0.2");
            Assert.Equal(new[] { 3, 3 }, days);
        }

        [Fact]
        public void SignOutClearsTheRegistrationAndAnErrorShowsTheErrorDialog()
        {
            StandInServer.Paid = true;
            OpenMenu();
            SignIn();
            // Dismiss closes the dialog left open by sign-in before the sign-out is tried.
            Play.Dismiss();
            HamrahAval billing = Host.Find("Alraren").GetComponent<HamrahAval>();
            string url = billing.MainURl;
            // With the billing address unreachable, sign-out fails: no waiting panel stays up, an
            // error message shows and the registration is kept.
            billing.MainURl = "http://operator.invalid";
            Play.Do("click MenuScene Alraren_OnSignOutClick", "wait 0.2");
            Assert.False(Play.Shown("PleaseWait"));
            Assert.Equal(".ﺪﻣﺁ ﺶﯿﭘ ﯽﻠﻜﺸﻣ ﻮﻐﻟ ﻡﺎﮕﻨﻫ ﺭﺩ", Play.Text("Message1"));
            Assert.True(Alraren.IsRegisteredViaStore);
            Play.Dismiss();

            // Restoring the saved address lets the second sign-out succeed and swap the buttons
            // back.
            billing.MainURl = url;
            Play.Do("click MenuScene Alraren_OnSignOutClick", "wait 0.2");
            Assert.False(Alraren.IsRegisteredViaStore);
            Assert.True(Button("SignInAlraren"));
            Assert.False(Button("SignOutKelid"));
            Assert.Equal(".ﺪﺷ ﻮﻐﻟ ﺎﻤﺷ ﺖﯾﻮﻀﻋ ﺖﯿﻘﻓﻮﻣ ﺎﺑ", Play.Text("Message1"));
        }
    }
}
