/*
 * Drives the first-run flow through text commands and checks what each screen shows: the loader's
 * intro and phone entry, the intro pages, the phone checks and the welcome pages. Play sends each
 * command through Game.Command and fails the test on a refusal, and the other test classes use its
 * helpers too. Shown, Dismiss and Text read the scene through Host.Find and Game.Get. Each test
 * begins with Game.Start on a named scene. A second Game.Start in the same test checks what the
 * first run left saved.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using UnityEngine.UI;
using VelmeRel;
using Xunit;

namespace Tests
{
    // Runs example commands; a command the example refuses fails the test.
    internal static class Play
    {
        /// <summary>
        /// Commands run in order, and a refused one stops the rest, because the failing assertion
        /// throws before the next line is sent.
        /// </summary>
        public static void Do(params string[] lines)
        {
            foreach (string line in lines)
            {
                string output = Game.Command(line);
                // Only these two prefixes count as a refusal. The output is the failure message,
                // so the refusal text shows in the report.
                Assert.False(output.StartsWith("bad command") || output.StartsWith("unknown"), output);
            }
        }

        public static bool Shown(string name)
        {
            GameObject go = Host.Find(name);
            // A missing object and one that is inactive in its hierarchy both read as not shown.
            return go != null && go.activeInHierarchy;
        }

        // Answers every open dialog.
        public static void Dismiss()
        {
            // Answering one dialog can open another, so this loops until no SubDialog is active.
            while (Shown("SubDialog"))
            {
                Do("click SubDialog Positive_Click");
            }
        }

        public static string Text(string name)
        {
            return Game.Get<Text>(name).text;
        }
    }

    public class FirstRunTests : GameTest
    {
        [Fact]
        public void PhoneEntryFromLoaderGoesToMenuAndLaterStraightThere()
        {
            Game.Start("Loader");
            Host.RunSeconds(3);
            Assert.True(Play.Shown("IntroWindow"));
            // Closing the intro, typing a valid number and confirming saves the number and loads
            // the Menu. The half-second wait lets the scene change finish before the asserts.
            Play.Do("click IntroWindow CloseButton_Click", "type PhoneInput 09121234567", "click GetPhone OKButton_Click", "wait 0.5");
            Assert.Equal("09121234567", Alraren.PhoneNumber);
            Assert.Equal(Scenes.Menu, SceneLoader.Instance.CurrentScene);
            Assert.NotNull(MenuScene.Instance);

            // With the number now saved, a second start from the loader reaches the menu without
            // ever creating the phone entry object.
            Game.Start("Loader");
            Host.RunSeconds(3);
            Assert.NotNull(MenuScene.Instance);
            Assert.Null(Host.Find("GetPhone"));
        }

        [Fact]
        public void IntroPagesTurnOnTheFlipAndEscapeAsksToQuit()
        {
            Game.Start("GetPhone");
            Assert.Equal("Welcome, driver!", Play.Text("IntroText"));
            Play.Do("click IntroWindow NextPage_Click");
            Assert.Equal("Pick up passengers and drive them home.", Play.Text("IntroText"));
            Assert.True(Play.Shown("NextPage"));
            // The second NextPage click reaches the last page, where NextPage hides and LastPage
            // shows.
            Play.Do("click IntroWindow NextPage_Click", "wait 0.1");
            Assert.True(Play.Shown("LastPage"));
            Assert.False(Play.Shown("NextPage"));

            Play.Do("key Escape");
            Assert.Equal("Quit the game?", Play.Text("MessageText"));
            Assert.True(Play.Shown("Question"));
            Play.Do("click MessageBox YesButton_Click");
            Assert.True(Application.QuitRequested);
        }

        [Fact]
        public void EachPhoneCheckShowsItsMessageInTurn()
        {
            Game.Start("GetPhone");
            Play.Do("click IntroWindow CloseButton_Click");
            // Four bad entries, one for each check. A 13-digit entry is told to remove 2 (13 -
            // 11), and a 4-digit one to add 7 (11 - 4). Their messages queue, so the loop below
            // reads them in the order they were entered.
            foreach (string entry in new[] { "+9121234567", "0912123456789", "0912", "19121234567" })
            {
                Play.Do("type PhoneInput " + entry, "click GetPhone OKButton_Click");
            }
            var seen = new List<string>();
            // Each OK closes the shown message and reveals the next queued one, until none is
            // left.
            while (Play.Shown("MessageBox"))
            {
                seen.Add(Play.Text("MessageText"));
                Play.Do("click MessageBox OKButton_Click");
            }
            Assert.Equal(new[] { "Digits only, please.", "Remove 2 digits.", "Add 7 digits.", "The number must start with 09." }, seen);
            Assert.False(Alraren.HasPhoneNumber);
            Assert.True(Play.Shown("PhoneSection"));
        }

        [Fact]
        public void WelcomePagesStepThenCloseGoesToIntroWithoutNumberAndToMenuWithOne()
        {
            Game.Start("Welcome");
            Assert.Equal("Welcome, driver!", Play.Text("WelcomeText"));
            // The close button appears only on the last welcome page.
            Assert.False(Play.Shown("WelcomeClose"));
            Play.Do("click Welcome OnClickButtonOk", "click Welcome OnClickUpButtonOk");
            Assert.Equal("Subscribe for a daily reward.", Play.Text("WelcomeText"));
            Assert.True(Play.Shown("WelcomeClose"));
            Play.Do("key Escape");
            Assert.True(Play.Shown("SubDialog"));
            // With no number saved, declining the dialog and stepping on leads to the intro
            // window.
            Play.Do("click SubDialog Negative_Click", "click Welcome OnClickButtonOk", "click Welcome OnClickUpButtonOk", "wait 0.2");
            Assert.True(Play.Shown("IntroWindow"));

            // With a number saved, the same close leads to the menu instead.
            Alraren.PhoneNumber = "09121234567";
            Game.Start("Welcome");
            Play.Do("click Welcome OnClickButtonOk", "click Welcome OnClickUpButtonOk", "click Welcome Close", "wait 0.2");
            Assert.NotNull(MenuScene.Instance);
        }
    }
}
