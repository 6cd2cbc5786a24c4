/*
 * Builds the Menu scene's objects in code and wires each script's fields to the children it
 * creates. Most UI parts hang under one canvas: the features flag, the shown-things panel, the
 * extra-reward windows, the gift panel, the league end and reward pages, and the newspaper.
 * MenuScene is built last and given the pages and animators made for it, including the two league
 * pages from earlier. PageAnimation, added to the canvas, ties four of those pages' visibility to
 * their animators' "Show" parameter in every frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Builders
    {
        // The Menu scene: MenuScene with its pages, the phone, the league end and reward pages, and what the menu
        // holds besides (FeaturesSystem, ExtraRewards, ShowThingsSystem, GiftBase).
        public static void Menu()
        {
            // The map's look: MenuScene puts this texture on the map material when Resources has it.
            Resources.Assets["Textures/MapTexture1"] = new Texture { name = "MapTexture1" };
            // Parent of nearly every UI object below; MenuScene and the menu camera's Animator are
            // added without it.
            GameObject canvas = Game.Obj("MenuCanvas");

            // The daily reward feature is switched on before anything in the menu can read the
            // current features.
            Game.Add<FeaturesSystem>("FeaturesSystem").CurrentFeatures.DailyReward = true;

            ShowThingsSystem things = Game.Add<ShowThingsSystem>("ShowThings", canvas);
            // Panel, image and name text are children of the ShowThings object, so they move and
            // hide with it.
            things.MyGameObject = Game.Obj("ShowThingsPanel", things.gameObject, false);
            things.ThingImage = Game.Add<Image>("ThingImage", things.MyGameObject);
            things.NameText = Game.Text("ThingName", things.MyGameObject);

            ExtraRewards extra = Game.Add<ExtraRewards>("ExtraRewards", canvas);
            extra.BenzAvatar = new Sprite { name = "BenzAvatar" };
            extra.MyGameObjectPanel = Game.Obj("ExtraRewardsPanel", extra.gameObject, false);
            // ExtraWindow names each child from the prefix: "Distance" gives DistanceWindow,
            // DistanceLeft, DistanceFull, DistanceNonFull, DistanceTick and DistanceBar.
            extra.DistanceExtraWindow = ExtraWindow(extra.MyGameObjectPanel, "Distance", ExtraRewardWindow.type.Distance);
            extra.NazarDriverExtraWindow = ExtraWindow(extra.MyGameObjectPanel, "NazarDriver", ExtraRewardWindow.type.NazarDriver);

            GiftBase gift = Game.Add<GiftBase>("GiftBase", canvas);
            gift.MyGameObject = Game.Obj("GiftPanel", gift.gameObject);
            gift.PhoneGiftButton = Game.Add<Button>("PhoneGiftButton", gift.MyGameObject);
            // The phone gift image sits on the button's own object rather than on a child.
            gift.PhoneGiftImg = Game.Add<Image>(gift.PhoneGiftButton.gameObject);
            gift.ExtraGiftImg = Game.Add<Image>("ExtraGiftButton", gift.MyGameObject);
            // The gift tab's two looks are the sprites named TabActive and TabDeactive.
            gift.ActiveSprite = new Sprite { name = "TabActive" };
            gift.DeactiveSprite = new Sprite { name = "TabDeactive" };

            LeagueEndPageUI leagueEnd = Game.Add<LeagueEndPageUI>("LeagueEndPage", canvas);
            leagueEnd.MyGameObject = Game.Obj("LeagueEndPanel", leagueEnd.gameObject);
            // The league table lives on the end panel itself, and its wait, error and row objects
            // are the panel's children.
            leagueEnd.MyTable = Game.Add<LeagueTableClass>(leagueEnd.MyGameObject);
            leagueEnd.MyTable.PleaseWaitObject = Game.Obj("LeagueTablePleaseWait", leagueEnd.MyGameObject, false);
            leagueEnd.MyTable.ErrorObject = Game.Obj("LeagueTableError", leagueEnd.MyGameObject, false);
            // The array has exactly three rows, filled by the loop below; i + 1 numbers them
            // LeagueRow1 to LeagueRow3.
            leagueEnd.MyTable.Rows = new Text[3];
            for (int i = 0; i < 3; i++)
                leagueEnd.MyTable.Rows[i] = Game.Text("LeagueRow" + (i + 1), leagueEnd.MyGameObject);

            LeagueRewardPageUi leagueReward = Game.Add<LeagueRewardPageUi>("LeagueRewardPage", canvas);
            leagueReward.MyGameObject = Game.Obj("LeagueRewardPanel", leagueReward.gameObject, false);
            leagueReward.RewardText = Game.Text("LeagueRewardText", leagueReward.MyGameObject);

            // The newspaper page goes on the same canvas before MenuScene is created.
            Newspaper(canvas);

            // MenuScene comes last: its OnEnable picks the page and reaches FeaturesSystem, which must be awake.
            GameObject first = Game.Obj("FirstPagePanel", canvas);
            // MenuScene is its own root object, outside the canvas.
            MenuScene menu = Game.Add<MenuScene>("MenuScene");
            menu.MainMaterial = new Material { name = "MapMaterial" };
            menu.CamAnimator = Game.Add<Animator>("MenuCamera");
            menu.LoginPage = Game.Obj("LoginPage", canvas, false);
            menu.LoginPageAnimator = Game.Add<Animator>(menu.LoginPage);
            menu.LogoPanel = Game.Obj("LogoPanel", canvas, false);
            menu.LogoPageAnimator = Game.Add<Animator>(menu.LogoPanel);
            menu.FirstPagePanel = first;
            menu.FirstPageAnimator = Game.Add<Animator>(first);
            menu.AvailbeMissionObj = Game.Obj("AvailbeMission", first, false);
            menu.AvailbeMissionObjText = Game.Text("AvailbeMissionText", menu.AvailbeMissionObj);
            menu.RateButtonObj = Game.Obj("RateButton", first, false);
            menu.RateButtonAnimator = Game.Add<Animator>(menu.RateButtonObj);
            menu.RateDialog = Game.Obj("RateDialog", canvas, false);
            menu.MyGLeagueGameObject = Game.Obj("LeagueButton", first, false);
            menu.SignInAlraren = Game.Obj("SignInAlraren", first, false);
            menu.SignOutKelid = Game.Obj("SignOutKelid", first, false);
            menu.buyWindowAlraren = Game.Obj("BuyWindowAlraren", canvas, false);
            menu.PlzWitObj = Game.Obj("PleaseWait", canvas, false);
            // The phone hangs under the first page, and its two please-wait objects are children
            // of the phone.
            menu.MyPhone = Game.Add<SoldatroGames.Phone>("Phone", first);
            menu.PhonePleaseWait = Game.Obj("PhonePleaseWait", menu.MyPhone.gameObject, false);
            menu.PleaseWaitCancellObj = Game.Obj("PhonePleaseWaitCancel", menu.MyPhone.gameObject, false);
            menu.SelectCarPanel = Game.Obj("SelectCarPanel", canvas, false);
            menu.SelectCarAnimator = Game.Add<Animator>(menu.SelectCarPanel);
            menu.SelectCarPanelScript = Game.Add<SelectCarPanel>(menu.SelectCarPanel);
            menu.SelectCarPanelScript.NameText = Game.Text("CarName", menu.SelectCarPanel);
            menu.SelectCarPanelScript.HealthText = Game.Text("CarHealth", menu.SelectCarPanel);
            menu.SelectMapPanel = Game.Obj("SelectMapPanel", canvas, false);
            menu.SelectMapAnimator = Game.Add<Animator>(menu.SelectMapPanel);
            // The league pages built earlier are handed over here, so MenuScene and the canvas
            // share the same instances.
            menu.MyLeagueEndPageUi = leagueEnd;
            menu.MyLeagueRewardPageUI = leagueReward;
            // Only these four animators get their objects toggled: login, logo, first page and car
            // selection.
            PageAnimation.Add(canvas, menu.LoginPageAnimator, menu.LogoPageAnimator, menu.FirstPageAnimator, menu.SelectCarAnimator);
        }

        // The pages' show and hide clips: a page is shown while its animator's "Show" is set (the clips' end state;
        // the show clips' ActiveChunk event does the same for the first page and car selection).
        public class PageAnimation : MonoBehaviour
        {
            /// <summary>
            /// Set once by Add; LateUpdate walks it each frame, so it must not be null or hold null
            /// entries.
            /// </summary>
            public Animator[] Pages;

            /// <summary>
            /// Each call adds another PageAnimation to the host, with its own list of pages.
            /// </summary>
            public static void Add(GameObject host, params Animator[] pages)
            {
                host.AddComponent<PageAnimation>().Pages = pages;
            }

            /// <summary>
            /// Runs after the frame's Update calls, so it sees each "Show" value as it was set in
            /// that frame.
            /// </summary>
            void LateUpdate()
            {
                foreach (Animator page in Pages)
                {
                    // SetActive is called only when the object's own active flag and "Show"
                    // differ; a page already matching is left untouched.
                    if (page.gameObject.activeSelf != page.GetBool("Show"))
                        page.gameObject.SetActive(page.GetBool("Show"));
                }
            }
        }

        /// <summary>
        /// Builds one reward window under the panel, and every child's name starts with the given
        /// prefix.
        /// </summary>
        static ExtraRewardWindow ExtraWindow(GameObject panel, string name, ExtraRewardWindow.type type)
        {
            ExtraRewardWindow w = Game.Add<ExtraRewardWindow>(name + "Window", panel);
            w.CurrentType = type;
            w.CurrentValueText = Game.Text(name + "Left", w.gameObject);
            w.FullObj = Game.Obj(name + "Full", w.gameObject, false);
            w.NonFullObj = Game.Obj(name + "NonFull", w.gameObject, false);
            w.TickObj = Game.Obj(name + "Tick", w.gameObject, false);
            // The green bar is a RectTransform on its own child object, separate from the window.
            w.GreenBarRectTransform = Game.Add<RectTransform>(name + "Bar", w.gameObject);
            return w;
        }
    }
}
