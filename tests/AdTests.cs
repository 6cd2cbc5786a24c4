/*
 * Drives the ad test and menu scenes through Game.Command, then reads UI texts, the ad manager's
 * flags and the WatchAdVideo statistic. SetDisabledSystems takes a bit mask in which bit i
 * switches off adSystems[i], which decides the network that serves. Each network's static
 * NextShowResult scripts the outcome it reports. Show turns one ShowAd call into a single "result
 * network" string, so most checks compare that string and the watched count.
 */
using DgadUnity;
using Example;
using UnityEngine;
using Xunit;
using Plugin = UnityEngine.AndroidJavaObject.AdadUnityPlugin;

namespace Tests
{
    // Video ads through the first ready network (AdTest scene), and the Adad banner (Menu).
    public class AdTests : GameTest
    {
        /// <summary>
        /// Read on every use, so after each Game.Start it yields the manager that is current then.
        /// </summary>
        static InterestialAdManager Ads
        {
            get { return InterestialAdManager.Instance; }
        }

        /// <summary>
        /// The statistic is a float; tests compare it with the number of shows that counted.
        /// </summary>
        static float WatchedAds()
        {
            return StatisticsData.Instance.GetValue(StatisticsData.SDType.WatchAdVideo);
        }

        // What the manager reports for one show, and from which network ("-" when nothing reported).
        static string Show()
        {
            // Stays "-" when ShowAd reports nothing during the call; a report arriving later is
            // missed, since got is read as soon as ShowAd returns.
            string got = "-";
            Ads.ShowAd((r, s) => got = r + " " + s);
            // Trim drops the space left by an empty network name: with every network off the
            // callback yields "Failed " and this returns "Failed".
            return got.Trim();
        }

        [Fact]
        public void VideoAd_ShowsTheFirstReadyAdAndCountsIt()
        {
            Game.Start("AdTest");
            Game.Command("click AdTest CheckButton_Click");
            Assert.StartsWith("True at ", Play.Text("Available"));
            Game.Command("click AdTest ShowButton_Click");
            Assert.StartsWith("Showed at ", Play.Text("Result"));
            Game.Command("click AdTest ShowAd");
            Assert.Equal("Showed", Play.Text("Log"));
            // Two counted shows: one from ShowButton_Click and one from ShowAd.
            Assert.Equal(2f, WatchedAds());
            Assert.Equal("Ad Availbe =True", Play.Text("AdAvailable"));

            Host.SendApplicationFocus(true);
            Host.SendApplicationFocus(false);
            Host.SendApplicationFocus(true);
            Host.RunFrames(1);
            // Splitting on the newline and subtracting one counts the line breaks in the Focus
            // log, which the three focus changes leave at two.
            Assert.Equal(2, Play.Text("Focus").Split(System.Environment.NewLine).Length - 1);
            Game.Command("click AdTest Clear");
            Assert.Equal(string.Empty, Play.Text("Focus"));
        }

        [Fact]
        public void Banner_CreatedAtStartAndSwitchedOffOnceAdsAreCleared()
        {
            // The plugin instance outlives scene starts, so its flags are cleared first to see
            // only what this Menu start sets.
            Plugin.Instance.BannerCreated = Plugin.Instance.BannerEnabled = false;
            Plugin.Instance.BannerPosition = null;
            Game.Start("Menu");
            Assert.True(Plugin.Instance.Initialized && Plugin.Instance.BannerEnabled);
            Assert.Equal("center bottom", Plugin.Instance.BannerPosition);

            // The studio's "no ads" gift, dialed on the menu's phone, buys AdsClear and hides the banner at once.
            UserServer.Server.GiftCodes["777"] = new[] { -2, 0 };
            Game.Get<SoldatroGames.Phone>("Phone").Dial("777");
            Assert.True(DataBase.Instance.AdsClear.Purchased);
            Assert.False(Plugin.Instance.BannerEnabled);

            // Bought: the next start shows no banner.
            Plugin.Instance.BannerCreated = false;
            // BannerCreated was reset just before, so false here shows this start created no
            // banner.
            Game.Start("Menu");
            Assert.False(Plugin.Instance.BannerCreated || Plugin.Instance.BannerEnabled);
        }

        [Fact]
        public void NetworkOrder_FollowsAdSystemsAndTheSavedDisableMask()
        {
            Game.Start("AdTest");
            Assert.Equal("Showed tapsell", Show());
            // Mask 1 switches off adSystems[0], mask 3 also adSystems[1] and mask 7 all three, so
            // the next ready network serves.
            Ads.SetDisabledSystems(1);
            Assert.Equal("Showed dgad", Show());
            Ads.SetDisabledSystems(3);
            Assert.Equal("Showed tapligh", Show());
            Assert.Equal(3f, WatchedAds());

            // The mask is kept: the next start restores it.
            Game.Start("AdTest");
            Assert.False(Ads.adSystems[0].IsEnabled || Ads.adSystems[1].IsEnabled);
            Assert.Equal("Showed tapligh", Show());
        }

        [Fact]
        public void NoReadyAd_ReportsFailedAtOnce_AndAdTestDoesNothing()
        {
            Game.Start("AdTest");
            Ads.SetDisabledSystems(7);
            Game.Command("click AdTest CheckButton_Click");
            Assert.StartsWith("False at ", Play.Text("Available"));
            // Reported during the call with no network name, and the running flag is left off.
            Assert.Equal("Failed", Show());
            Assert.False(Ads.IsAdOnRunning);
            Game.Command("click AdTest ShowAd");
            Assert.Equal(string.Empty, Play.Text("Log"));
            Assert.Equal(0f, WatchedAds());
        }

        [Fact]
        public void IsAdOnRunning_StaysOnWhileANetworkHoldsTheAd()
        {
            Game.Start("AdTest");
            Ads.SetDisabledSystems(3);
            bool runningInCallback = true;
            // Viewed in full and not closed yet: Tapligh reports nothing.
            TaplighInterface.NextShowResult = AdResult.AD_VIEWED_COMPLETELY;
            // Only tapligh is left; no report comes, so runningInCallback keeps its true and the
            // flag stays on while tapligh holds the ad.
            Ads.ShowAd((r, s) => runningInCallback = false);
            Assert.True(Ads.IsAdOnRunning);
            Assert.True(runningInCallback);

            // runningInCallback was true before, so false afterwards means this callback ran and
            // already saw the flag off.
            Ads.ShowAd((r, s) => runningInCallback = Ads.IsAdOnRunning);
            Assert.False(Ads.IsAdOnRunning);
            Assert.False(runningInCallback);
        }

        [Fact]
        public void TapsellResults_MapToInstalledShowedOrCancelled_AndOnlyShownAdsCount()
        {
            Game.Start("AdTest");
            Tapsell.NextShowResult = new TapsellAdFinishedResult { completed = true, rewarded = true };
            Assert.Equal("Installed tapsell", Show());
            Tapsell.NextShowResult = new TapsellAdFinishedResult { completed = true };
            Assert.Equal("Showed tapsell", Show());
            Tapsell.NextShowResult = new TapsellAdFinishedResult();
            Assert.Equal("CancelledByUser tapsell", Show());
            Ads.SetDisabledSystems(1);
            Dgad.NextShowResult = Dgad.VideoResult.Cancelled;
            Assert.Equal("CancelledByUser dgad", Show());
            // Installed and Showed count; the two cancellations don't.
            Assert.Equal(2f, WatchedAds());
        }

        // One report a show; a click and the close after it report once, an early video close cancels.
        [Fact]
        public void TaplighResults_ClickOrCloseShowed_EarlyCloseCancelled_ErrorsFailed_OnceAShow()
        {
            Game.Start("AdTest");
            Ads.SetDisabledSystems(3);
            TaplighInterface.NextShowResult = AdResult.AD_CLICKED;
            Assert.Equal("Showed tapligh", Show());
            // The close the network sends after the click; the count staying at 1 shows that the
            // click and this close make one report.
            TaplighInterface.Instance.OnAdListener(AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW, "YOUR_TAPLIGH_AD_UNIT_ID");
            Assert.Equal(1f, WatchedAds());
            Assert.Equal("Showed tapligh", Show());
            TaplighInterface.NextShowResult = AdResult.AD_IMAGE_CLOSED;
            // An image close counts as shown; a video closed while playing is a cancel, and an
            // internal error is a failure.
            Assert.Equal("Showed tapligh", Show());
            TaplighInterface.NextShowResult = AdResult.AD_VIDEO_CLOSED_ON_VIEW;
            Assert.Equal("CancelledByUser tapligh", Show());
            TaplighInterface.NextShowResult = AdResult.INTERNAL_ERROR;
            Assert.Equal("Failed tapligh", Show());
        }
    }
}
