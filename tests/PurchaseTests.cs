/*
 * Drives the subscription purchase through the UI and checks the result in Message1, the code
 * panel and Alraren's registration flags. Register opens the code panel from the GetPhone scene,
 * and Confirm types a code and presses confirm. StandInServer.Paid and StoreManager.Paid decide
 * whether each of the two purchase paths succeeds, so tests set them before confirming or buying.
 */
using Example;
using Servers;
using UnityEngine.UI;
using VelmeRel;
using Xunit;

namespace Tests
{
    public class PurchaseTests : GameTest
    {
        /// <summary>
        /// Expected Message1 text when a purchase is refused; it is compared whole.
        /// </summary>
        const string Failed = ".ﺪﺸﻧ ﻡﺎﺠﻧﺍ ﺪﯾﺮﺧ ﺕﺎﯿﻠﻤﻋ";
        /// <summary>
        /// Expected ending of Message1 after a subscription; it starts with a space and is matched
        /// with EndsWith, since the message carries text before it.
        /// </summary>
        const string Subscribed = " ﺖﯿﻘﻓﻮﻣ ﺎﺑ ﺎﻤﺷ";

        // The intro's register button buys the daily subscription; the operator sends a code.
        void Register()
        {
            Alraren.PhoneNumber = "09121234567";
            Game.Start("GetPhone");
            Play.Do("click IntroWindow Register_Click", "wait 0.1");
            Assert.True(Play.Shown("PuCodePanel"));
        }

        void Confirm(string code)
        {
            // The 0.2 s wait lets the confirm finish before the caller reads the panel and
            // Message1.
            Play.Do("type PuCodeInput " + code, "click Alraren ConfirmPUCode", "wait 0.2");
        }

        [Fact]
        public void OperatorPurchaseFailsUnpaidAndSubscribesWhenPaid()
        {
            Register();
            Confirm(StandInServer.LastCode);
            Assert.False(Play.Shown("PuCodePanel"));
            Assert.Equal(Failed, Play.Text("Message1"));
            // The refusal dialog is acknowledged before the menu is checked, and the player stays
            // unregistered.
            Play.Do("click SubDialog Positive_Click", "wait 0.2");
            Assert.False(Alraren.IsRegistered);
            Assert.NotNull(MenuScene.Instance);

            // A refused attempt doesn't block a new one: registering again and confirming with
            // Paid set subscribes.
            Register();
            StandInServer.Paid = true;
            Confirm(StandInServer.LastCode);
            Assert.True(Alraren.IsRegisteredViaStore);
            Assert.EndsWith(Subscribed, Play.Text("Message1"));
        }

        [Fact]
        public void WrongPurchaseCodeReopensThePanel()
        {
            Register();
            // With this code the panel stays open, its label changes, the input is emptied and no
            // dialog opens.
            Confirm("0");
            Assert.True(Play.Shown("PuCodePanel"));
            Assert.Equal(": ﺪﯿﯾﺎﻤﻧ ﺩﺭﺍﻭ ﺍﺩﺪﺠﻣ ﺍﺭ ﺪﮐ . ﺖﺳﺍ ﻩﺎﺒﺘﺷﺍ ﺪﮐ", Play.Text("PuCodeLabel"));
            Assert.Equal(string.Empty, Game.Get<InputField>("PuCodeInput").text);
            Assert.False(Play.Shown("SubDialog"));

            // The panel left open after the wrong code still subscribes once Paid is set.
            StandInServer.Paid = true;
            Confirm(StandInServer.LastCode);
            Assert.True(Alraren.IsRegisteredViaStore);
        }

        [Fact]
        public void UnknownItemAndTheOtherMarketFail()
        {
            Alraren.PhoneNumber = "09121234567";
            Game.Start("Menu");
            string desc = null;
            // Buying an id the store doesn't list fails through the callback with the description
            // below; the index argument is ignored.
            InAppPurchases.Instance.Buy("coins_unknown", (index, ok, d) => desc = ok ? "paid" : d);
            Assert.Equal("Index Out Of Range", desc);

            // With the market switched, sign-in and buy take the store path, which refuses while
            // StoreManager.Paid is unset.
            Alraren.Instance.Market = Markets.Irancell;
            Play.Do("wait 0.2");
            Play.Dismiss();
            Play.Do("click MenuScene Alraren_OnSignInClick", "click MenuScene Alraren_Buy");
            Assert.Equal(Failed, Play.Text("Message1"));
            Assert.False(Alraren.IsRegistered);
        }

        // A paid purchase through the store plug-in subscribes.
        [Fact]
        public void PaidStorePurchaseSubscribes()
        {
            Alraren.PhoneNumber = "09121234567";
            Game.Start("Menu");
            Alraren.Instance.Market = Markets.Irancell;
            Play.Do("wait 0.2");
            Play.Dismiss();
            // Set before the buy clicks, so the store path reports payment.
            StoreManager.Paid = true;
            Play.Do("click MenuScene Alraren_OnSignInClick", "click MenuScene Alraren_Buy");
            Assert.Equal(".ﺪﯾﺪﺷ ﯽﯾﻭﺪﯿﺴﻛﺎﺗ ﺖﯿﻘﻓﻮﻣ ﺎﺑ ﺎﻤﺷ", Play.Text("Message1"));
            Assert.True(Alraren.IsRegisteredViaStore);
        }
    }
}
