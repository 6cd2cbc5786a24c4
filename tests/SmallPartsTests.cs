/*
 * Each test starts a scene or builds objects through Host, drives them with click commands or
 * engine messages, and asserts the resulting UI and component state. The message box tests check
 * its queue of pending messages and its answer callbacks. The rest check an animator flag that
 * toggles, a coin turned off when its animation ends, and how the UUnit test attribute is
 * declared.
 */
using System;
using System.Reflection;
using Example;
using PlayFab.UUnit;
using UnityEngine;
using VelmeRel;
using Xunit;

namespace Tests
{
    public class SmallPartsTests : GameTest
    {
        [Fact]
        public void MessageBoxQueuesAMessageWhileOpenAndShowsItOnClose()
        {
            Game.Start("GetPhone");
            MessageBox box = Game.Get<MessageBox>("MessageBox");
            int opened = 0, closed = 0;
            box.OnActivate += () => opened++;
            box.OnClose += () => closed++;
            // An OK click on the phone scene opens the box with the digit-count message, and the
            // quit prompt asked straight after must wait behind it rather than replace it, which
            // the next two asserts check.
            Game.Command("click GetPhone OKButton_Click");
            Game.Command("click GetPhone GetQuitConfirm");
            Assert.Equal("Add 11 digits.", box.messageText.text);
            Assert.True(box.messageLayout.activeSelf);

            // Closing the first message brings up the queued question, now in the question layout
            // with the message layout hidden.
            Game.Command("click MessageBox OKButton_Click");
            Assert.Equal("Quit the game?", box.messageText.text);
            Assert.True(box.questionLayout.activeSelf);
            Assert.False(box.messageLayout.activeSelf);
            Game.Command("click MessageBox YesButton_Click");
            Assert.True(Application.QuitRequested);
            Assert.False(box.myGameObject.activeSelf);
            // Each of the two messages opens and closes the box once, so both counters end at 2.
            Assert.Equal(new[] { 2, 2 }, new[] { opened, closed });
        }

        [Fact]
        public void MessageBoxCloseButtonAnswersNo()
        {
            Game.Start("GetPhone");
            MessageBox box = Game.Get<MessageBox>("MessageBox");
            bool yes = false, no = false;
            box.Ask("Sure?", () => yes = true, () => no = true);
            // The close button runs the no callback and not the yes one, then hides the box.
            Game.Command("click MessageBox CloseButton_Click");
            Assert.Equal(new[] { false, true }, new[] { yes, no });
            Assert.False(box.myGameObject.activeSelf);
        }

        [Fact]
        public void FlatTyreBoxFlipsOnEachCall()
        {
            Game.Start("FlatTyre");
            FlatTyreBox box = Game.Get<FlatTyreBox>("FlatTyreBox");
            Game.Command("click FlatTyreBox OpenBox");
            Assert.True(box.MyAnimator.GetBool("Show"));
            // A second OpenBox sets Show back to false, so the command toggles the flag rather
            // than only opening.
            Game.Command("click FlatTyreBox OpenBox");
            Assert.False(box.MyAnimator.GetBool("Show"));
        }

        [Fact]
        public void CoinAnimationEndFreesTheCoin()
        {
            GameObject coin = null;
            Host.Build(() =>
            {
                coin = new GameObject("Coin");
                // MyCoin points at the Coin on the same object, so the EndAnimation message sent
                // next ends with that object inactive.
                coin.AddComponent<EndAnimationCoin>().MyCoin = coin.AddComponent<Coin>();
            });
            Host.SendMessage(coin, "EndAnimation");
            Assert.False(coin.activeSelf);
        }

        [Fact]
        public void UUnitTestMarksAMethodOnce()
        {
            AttributeUsageAttribute usage = typeof(UUnitTestAttribute).GetCustomAttribute<AttributeUsageAttribute>();
            Assert.Equal(AttributeTargets.Method, usage.ValidOn);
            Assert.False(usage.AllowMultiple);
        }
    }
}
