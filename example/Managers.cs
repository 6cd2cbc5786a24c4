/*
 * Builds the long-lived manager objects under a single root. Each manager is added through
 * Game.Add, so its unset public fields start as empty serialized values, and then its child
 * objects, texts and settings are assigned by hand. Catalogue fills DataBase and NecessaryInfo
 * with cars, drivers, items, decorations and prices, and ends with MapPrefabs, which adds the
 * Map's prefabs once both are filled. Quests sets up the quest settings, the quest list and two
 * animated windows. Game.Start passes Build to Host.Build before it loads the first scene, and
 * Game.Show uses Root to leave all these objects out of its object list.
 */
using System;
using System.Collections.Generic;
using Servers;
using UnityEngine;
using UnityEngine.UI;
using VelmeRel;

namespace Example
{
    // The managers that live for the whole game, built once under one root kept with DontDestroyOnLoad.
    public static partial class Managers
    {
        /// <summary>
        /// Game.Show compares each object's hierarchy root with this object.
        /// </summary>
        public static GameObject Root;

        public static void Build()
        {
            Root = Game.Obj("Managers");
            // Keeps the managers alive when a new scene is loaded.
            UnityEngine.Object.DontDestroyOnLoad(Root);

            MainManager main = Game.Add<MainManager>("MainManager", Root);
            main.VersionTestText = Game.Text("Version", Root, "v*");
            // The log Text sits under an inactive DebugLog object, so it is never active in the
            // hierarchy, and Show does not list it; LogText refers to the same Text.
            main.LogTest = Game.Text("LogTest", Game.Obj("DebugLog", Root, false));
            main.LogText = main.LogTest;
            // Both plug-in components go on MainManager's own object rather than on children.
            main.MyAdadPlugin = Game.Add<AdadPlugin>(main.gameObject);
            main.MyNewsPaperFeed = Game.Add<NewspaperDescription>(main.gameObject);
            main.MyNewsPaperFeed.Descriptions = new[] { "Clean car, one owner.", "Low mileage, fair price." };
            main.TimesToSuggestRate = new[] { 5, 15, 30 };
            // This chain reaches nested objects that Fill created when Game.Add ran; it is not
            // assigned anywhere here.
            main.CurrentMacth.CurrentMap.TextureName = "MapTexture1";

            Catalogue(Game.Obj("DataBase", Root));

            SceneLoader loader = Game.Add<SceneLoader>("SceneLoader", Root);
            // Both overlays start inactive.
            loader.BlackPage = Game.Obj("BlackPage", Root, false);
            loader.ScreenTouchBlock = Game.Obj("ScreenTouchBlock", Root, false);

            SubDialogSystem dialogs = Game.Add<SubDialogSystem>("SubDialogSystem", Root);
            // The window starts inactive, so its texts and buttons, which are its children, stay
            // out of Show's lists until it is activated.
            dialogs.myWindow = Game.Add<SubDialogWindow>("SubDialog", dialogs.gameObject, false);
            dialogs.myWindow.Message1Text = Game.Text("Message1", dialogs.myWindow.gameObject);
            dialogs.myWindow.Message2Text = Game.Text("Message2", dialogs.myWindow.gameObject);
            dialogs.myWindow.YesButton = Game.Obj("Yes", dialogs.myWindow.gameObject);
            dialogs.myWindow.NoButton = Game.Obj("No", dialogs.myWindow.gameObject);
            dialogs.myWindow.OkButton = Game.Obj("Ok", dialogs.myWindow.gameObject);

            Quests(Game.Obj("QuestManager", Root));

            Alraren alraren = Game.Add<Alraren>("Alraren", Root);
            alraren.waitOverlay = Game.Obj("WaitOverlay", alraren.gameObject, false);
            alraren.introText = new[] { "Welcome, driver!", "Pick up passengers and drive them home.", "Register to play every day." };
            alraren.inviteText = "Invite your friends";
            alraren.Market = Markets.HamrahAval;
            // Points at StandInServer.BaseUrl, which Game.Start started before Build runs.
            alraren.url = StandInServer.BaseUrl;
            HamrahAval billing = Game.Add<HamrahAval>(alraren.gameObject);
            billing.MainURl = StandInServer.BaseUrl;
            billing.service_name = "taxi";
            billing.token = "taxi-token";
            billing.WaitingPanel = Game.Obj("WaitingPanel", alraren.gameObject, false);
            billing.CodePanel = Game.Obj("CodePanel", alraren.gameObject, false);
            // Each code input and label sits inside its own panel, so neither is active until that
            // panel is.
            billing.ConfirmText = Game.Add<InputField>("CodeInput", billing.CodePanel);
            billing.ConfirmLable = Game.Text("CodeLabel", billing.CodePanel);
            billing.PuCodePanel = Game.Obj("PuCodePanel", alraren.gameObject, false);
            billing.PuConfirmText = Game.Add<InputField>("PuCodeInput", billing.PuCodePanel);
            billing.PuConfirmLable = Game.Text("PuCodeLabel", billing.PuCodePanel);

            InAppPurchases purchases = Game.Add<InAppPurchases>("InAppPurchases", Root);
            purchases.base64Key = "store-key";
            // An object created inline does not pass through Fill, so its other fields keep their
            // constructor defaults.
            purchases.items = new[] { new StoreItems { id = "taxido_daily_subscription" } };

            InterestialAdManager ads = Game.Add<InterestialAdManager>("InterestialAdManager", Root);
            TapsellHelper tapsell = Game.Add<TapsellHelper>("Tapsell", ads.gameObject);
            tapsell.systemName = "tapsell";
            tapsell.tapsellKey = "tapsell-key";
            DgAdHelper dgad = Game.Add<DgAdHelper>("Dgad", ads.gameObject);
            dgad.systemName = "dgad";
            TaplighHelper tapligh = Game.Add<TaplighHelper>("Tapligh", ads.gameObject);
            tapligh.systemName = "tapligh";
            tapligh.taplighID = "tapligh-id";
            // The three helpers are children of the ad manager's object and are listed in this
            // order.
            ads.adSystems = new InterestialAdSystemBase[] { tapsell, dgad, tapligh };

            UserManager users = Game.Add<UserManager>("UserManager", Root);
            users.GiftViewPage = Game.Obj("GiftViewPage", users.gameObject, false);
            // Each gift part is built with its index, 0 to 2, under the page, which starts
            // inactive.
            users.GiftParts = new[] { GiftPart(users.GiftViewPage, 0), GiftPart(users.GiftViewPage, 1), GiftPart(users.GiftViewPage, 2) };
            users.UserInformationPage = Game.Obj("UserInformationPage", users.gameObject, false);
            users.UserInformationName = Game.Text("UserInformationName", users.UserInformationPage);

            CoinSystem coins = Game.Add<CoinSystem>("CoinSystem", Root);
            coins.CoinBoard = Game.Obj("CoinBoard", coins.gameObject, false);
            coins.CoinText = Game.Text("CoinText", coins.CoinBoard);
            coins.MyCoinStore = Game.Add<CoinStore>("CoinStore", coins.gameObject, false);

            AudioManager audio = Game.Add<AudioManager>("AudioManager", Root);
            // While this AudioSource plays, Show lists it under sounds.
            audio.Player = Game.Add<AudioSource>(audio.gameObject);

            CalendarSystem calendar = Game.Add<CalendarSystem>("CalendarSystem", Root);
            calendar.CharshanbeSooriDate = new CalendarSystem.EidDaysDate { Year = 2018, Month = 3, Day = 13 };
            calendar.SizdebedarDate = new CalendarSystem.EidDaysDate { Year = 2018, Month = 4, Day = 2 };

            LeagueRewards league = Game.Add<LeagueRewards>("LeagueRewards", Root);
            league.LeagueMatchs = new[]
            {
                new LeagueRewards.LeagueMatch { AlertTitle = "Pick-ups", FarsiTitle = "Most passengers picked up in * days", Type = LeagueRewards.LeagueType.PassengerPickUpMatch },
                new LeagueRewards.LeagueMatch { AlertTitle = "Mooii", FarsiTitle = "Most mooii in * days", Type = LeagueRewards.LeagueType.MooiiMatch },
                new LeagueRewards.LeagueMatch { AlertTitle = "Jumps", FarsiTitle = "Most jumps in * days", Type = LeagueRewards.LeagueType.JumpMatch }
            };
            league.CurrentLeagueMatchActive2 = 1;
            league.CurrentLeagueMatchActive3 = 2;
            // The same "*" appears in each match's FarsiTitle.
            league.daysTextFormat = "*";
            league.Rewards = new[] { 5000, 3000, 1000 };

            DailyRewardSystem daily = Game.Add<DailyRewardSystem>("DailyRewardSystem", Root);
            daily.MyGameObject = Game.Obj("DailyReward", daily.gameObject, false);
            daily.RewardCoin = 1000;

            RepairBodySystem repair = Game.Add<RepairBodySystem>("RepairBodySystem", Root);
            repair.MyGameObject = Game.Obj("RepairBody", repair.gameObject, false);
        }

        static void Catalogue(GameObject go)
        {
            // The arrays below are created inline after Game.Add has run, so they are filled again
            // at the end.
            DataBase db = Game.Add<DataBase>(go);
            db.Car = new[]
            {
                Car("Benz", "ﺰﻨﺑ", CarType.PersonalOldBenz, 20000),
                Car("Camaro", "ﻭﺭﺎﻣﺎﻛ", CarType.PersonalChevroletCamaro, 60000)
            };
            db.MyRepairMans = new[] { new DataBase.Repairman { Name = "Asghar", Ratio = 1f, Price = 500 } };
            db.SecondHandCarsCount = 2;
            // Five drivers, Driver0 to Driver4, priced 1000 × i: Driver0 at 0 and Driver4 at 4000.
            db.Drivers = new DataBase.Driver[5];
            for (int i = 0; i < db.Drivers.Length; i++)
            {
                db.Drivers[i] = new DataBase.Driver { Name = "Driver" + i, FarsiName = "ﻩﺪﻨﻧﺍﺭ " + i, PriceDefault = 1000 * i, AvailableInStore = true };
            }
            db.Musics = new[] { new DataBase.Music { Name = "Music0", FarsiName = "ﻮﯾﺩﺍﺭ", AudioClip = new AudioClip { length = 30f } } };
            db.Horns = new[] { new DataBase.Horn { Name = "Horn0", FarsiName = "ﻕﻮﺑ", AudioClip = new AudioClip { length = 30f } } };
            db.HandBrake = Item("HandBrake", 3000);
            db.GetOutDriver = Item("GetOutDriver", 3000);
            db.PlusPassenger = Item("PlusPassenger", 3000);
            db.BuyAllSpecials = Item("BuyAllSpecials", 8000);
            db.AdsClear = Item("AdsClear", 5000);
            db.DChairCover = Decorations("ChairCover", DataBase.DecorationsType.ChairCover);
            db.DRadio = Decorations("Radio", DataBase.DecorationsType.Radio);
            db.DBogir = Decorations("Bogir", DataBase.DecorationsType.Bogir);
            db.DMirror = Decorations("Mirror", DataBase.DecorationsType.Mirror);
            db.DFarmon = Decorations("Farmon", DataBase.DecorationsType.Farmon);
            db.FriendsGift = new[] { new DataBase.Gift { Name = "500 coins" }, new DataBase.Gift { Name = "Oil" }, new DataBase.Gift { Name = "Tyre" } };
            db.CustomerNames = new[] { "Ali", "Sara" };
            // A second Fill gives the inline-created cars, items and decorations empty values for
            // their unset fields.
            Game.Fill(db);

            NecessaryInfo info = Game.Add<NecessaryInfo>(go);
            info.AgahiDetailsClass = new[] { new NecessaryInfo.AgahiDetails { Title = "* for sale" }, new NecessaryInfo.AgahiDetails { Title = "* urgent sale" } };
            info.MinTripLength = 100;
            info.MaxTripLength = 300;
            // The three lengths rise (30, 60, 90) while their ratios fall (1, 0.7, 0.4).
            info.GreenLenghTripEnd = 30;
            info.YellowLengthTripEnd = 60;
            info.RedLengthTripEnd = 90;
            info.GreenAreaRatio = 1f;
            info.YellowAreaRatio = 0.7f;
            info.RedAreaRatio = 0.4f;
            info.EveryMeterPrice = 1f;
            info.CafeBazaarGameLink = "bazaar://details?id=taxi.game";
            info.InstalledAdsGift = 300;
            info.WatchAdsGift = 100;
            info.QuestSkipCoinValue = 500;
            info.mooiiCoinValue = 50;
            // The chained assignment sets all four prices to 1000.
            info.PilePrice = info.OilPrice = info.BreakePadPrice = info.TirePrice = 1000;
            info.HalfRuinedBodyRepairPrice = 2000;
            info.RuinedBodyRepairPrice = 5000;

            Game.Add<PlayerInformation>(go);
            Game.Add<StatisticsData>(go);
            // Runs last, so db and info already hold their values.
            MapPrefabs(db, info);
        }

        // The Map's prefabs the catalogue names (DataBase.PasserPrefab/PassersList, NecessaryInfo.CarControler*):
        // written with the Map scene.
        static partial void MapPrefabs(DataBase db, NecessaryInfo info);

        static DataBase.CarItem Car(string name, string farsi, CarType type, int price)
        {
            // Every car shares the same speed and handling values and a linear curve from (0,0) to
            // (1,1). Its three models are named after it: "Benz", "BenzHalfRuined" and
            // "BenzRuined".
            return new DataBase.CarItem
            {
                Name = name, FarsiName = farsi, MyType = type, PriceDefault = price, AvailableInStore = true,
                MaxSpeed = 15f, MinSpeed = 5f, AccelerationTime = 3f, BrakeTime = 1f, BackToNormalTime = 2f, BodyStrong = 1f,
                TurningOffCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)),
                NormalPrefab = Model(name), HalfRuinedPrefab = Model(name + "HalfRuined"), RuinedPrefab = Model(name + "Ruined")
            };
        }

        // A car's model prefab: a blank object with its CarModel.
        static GameObject Model(string name)
        {
            // The object passed through Host.Prefab is the one that gets the CarModel and is
            // returned.
            GameObject go = Host.Prefab(new GameObject(name));
            go.AddComponent<CarModel>().RangePower = 1f;
            return go;
        }

        static DataBase.StoreItem Item(string name, int price)
        {
            // FarsiName simply repeats the English name.
            return new DataBase.StoreItem { Name = name, FarsiName = name, PriceDefault = price, AvailableInStore = true };
        }

        static DataBase.Decoration[] Decorations(string name, DataBase.DecorationsType type)
        {
            // Each type gets three tiers: Radio0, Radio1 and Radio2 have ratios 0.05, 0.1 and 0.15
            // and cost 0, 2000 and 4000. Tier 0 is given no price, so it keeps the int default of
            // 0.
            return new[]
            {
                new DataBase.Decoration { Name = name + "0", FarsiName = name + " 0", Type = type, Ratio = 0.05f, AvailableInStore = true },
                new DataBase.Decoration { Name = name + "1", FarsiName = name + " 1", Type = type, Ratio = 0.1f, PriceDefault = 2000, AvailableInStore = true },
                new DataBase.Decoration { Name = name + "2", FarsiName = name + " 2", Type = type, Ratio = 0.15f, PriceDefault = 4000, AvailableInStore = true }
            };
        }

        static GiftPartUi GiftPart(GameObject page, int n)
        {
            GiftPartUi part = Game.Add<GiftPartUi>("Gift" + n, page);
            part.Title = Game.Text("Gift" + n + "Title", part.gameObject);
            part.Name = Game.Text("Gift" + n + "Name", part.gameObject);
            part.Used = Game.Obj("Gift" + n + "Used", part.gameObject);
            part.Arrows = Game.Obj("Gift" + n + "Arrows", part.gameObject);
            part.MyImg = Game.Add<Image>(part.gameObject);
            // MyImg is on the part's own object, while Img is on a child named like "Gift0Image".
            part.Img = Game.Add<Image>("Gift" + n + "Image", part.gameObject);
            part.ActiveColor = Color.white;
            part.DeActive = new Color(0.5f, 0.5f, 0.5f, 1f);
            return part;
        }

        // QuestManager with its QuestSettings (a text for every QuestType) and QuestTextTranslator, and the
        // notifier that shows a quest done.
        static void Quests(GameObject go)
        {
            QuestManager quests = Game.Add<QuestManager>(go);
            // QuestSettings is not added here; it is read from the object that QuestManager went
            // onto. Fill runs on it because Game.Add filled only QuestManager.
            QuestSettings settings = Game.Fill(go.GetComponent<QuestSettings>());
            // Every settings array gets one entry per QuestType name, in declaration order;
            // CoverDistance, for example, gets "CoverDistance {0}" and "{0} to go".
            string[] types = Enum.GetNames(typeof(QuestType));
            settings.descText = Array.ConvertAll(types, t => t + " {0}");
            settings.editorDescText = settings.descText;
            settings.toGoText = Array.ConvertAll(types, t => "{0} to go");
            // True for names ending in "OneGame", such as HornOneGame and GoMoreThanXSpeedOneGame.
            settings.isOneGameRoundQuest = Array.ConvertAll(types, t => t.EndsWith("OneGame"));
            settings.IsNotAvailable = new bool[types.Length];
            quests.settings = settings;
            quests.translator = go.GetComponent<QuestTextTranslator>();
            // Twelve quests. NearMiss is built inline only to set isNotAvailable; its xp and
            // reward match NewQuest's.
            quests.quests = new[]
            {
                NewQuest(QuestType.CoverDistance, 1000), NewQuest(QuestType.PickUpPassengers, 3), NewQuest(QuestType.EarnMoney, 500),
                NewQuest(QuestType.DropOffPassengers, 3), NewQuest(QuestType.HornOneGame, 5), NewQuest(QuestType.Jump, 2),
                NewQuest(QuestType.Horn, 10), new Quest { type = QuestType.NearMiss, param = new[] { 3 }, xp = 10, rewardCoins = 100, isNotAvailable = true },
                NewQuest(QuestType.GoLessThanXSpeed, 500, 60), NewQuest(QuestType.GoMoreThanXSpeedOneGame, 300, 40),
                NewQuest(QuestType.PickUpSpecificPassenger, 2, 1), NewQuest(QuestType.CrashBetween, 1, 500, 1000)
            };
            quests.repeatQuestsTimes = 3;
            // Chained: paramsMultiply and scoreMultiply are both 1.5, and the three maxima below
            // are all 2.
            quests.paramsMultiply = quests.scoreMultiply = 1.5f;
            quests.singleRoundParamsMultiply = 1.2f;
            quests.paramsMaxMultiply = quests.singleRoundMaxMultiply = quests.scoreMaxMultiply = 2f;

            QuestDoneNotifier notifier = Game.Add<QuestDoneNotifier>("QuestDoneNotifier", go);
            // QuestDone starts active, unlike QuestComplete below, which starts inactive.
            notifier.myGameObject = Game.Obj("QuestDone", notifier.gameObject);
            notifier.descText = Game.Text("QuestDoneText", notifier.myGameObject);
            notifier.myAnimator = Game.Add<Animator>(notifier.gameObject);
            notifier.MyAuidoSource = Game.Add<AudioSource>(notifier.gameObject);
            notifier.stayTime = 2f;
            // No receiver is given, so "goout" sends Deactivate to the notifier's own object.
            Game.OnTrigger(notifier.myAnimator, "goout", "Deactivate");

            QuestCompleteWindow window = Game.Add<QuestCompleteWindow>("QuestCompleteWindow", go);
            window.myGameObject = Game.Obj("QuestComplete", window.gameObject, false);
            window.descText = Game.Text("QuestCompleteText", window.myGameObject);
            window.myAnimator = Game.Add<Animator>(window.gameObject);
            window.waitTime = 2f;
            Game.OnTrigger(window.myAnimator, "goout", "Deactivate");
        }

        static Quest NewQuest(QuestType type, params int[] param)
        {
            // The params become the quest's param array as passed:
            // NewQuest(QuestType.GoLessThanXSpeed, 500, 60) gives {500, 60}.
            return new Quest { type = type, param = param, xp = 10, rewardCoins = 100 };
        }
    }
}
