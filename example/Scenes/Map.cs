/*
 * Builds the ride scene and the prefabs it uses. MapPrefabs fills the catalogue: three taxi
 * prefabs, one for each health band, plus the pedestrian prefab and its look. Map first makes sure
 * the current match has a car. It then builds the road, with four lanes, pools and makers, an
 * environment manager and 24 rule sections. The camera, driver and sounds follow, then the canvas,
 * whose HUD pieces are each handed to CoreManager. The Ride helpers build each prefab through
 * Host.Prefab, and RideAt places a child on the ground plane. Lane width drives both the lane
 * spacing and the width of every lane-sized collider.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Managers
    {
        // The ride's prefabs the catalogue names: the taxi of each health band and the pedestrian with its look.
        static partial void MapPrefabs(DataBase db, NecessaryInfo info)
        {
            // Three separate taxi prefabs are built the same way, differing only in name.
            info.CarControlerHealthFull = Builders.RideTaxi("Taxi");
            info.CarControlerHalfHealth = Builders.RideTaxi("TaxiHalfRuined");
            info.CarControlerRuined = Builders.RideTaxi("TaxiRuined");
            db.PasserPrefab = Builders.RidePasser();
            // The pedestrian's look is its own prefab, apart from the walker that RidePasser
            // builds.
            GameObject look = Host.Prefab(new GameObject("PasserLook"));
            PasserModel model = Game.Add<PasserModel>(look);
            model.MyTransform = look.transform;
            model.MyAnimator = Game.Add<Animator>(look);
            // The look has one voice clip, one second long.
            model.Voices = new[] { new AudioClip { name = "Scream", length = 1f } };
            // The catalogue holds a single pedestrian kind.
            db.PassersList = new[] { new DataBase.Passers { Model = model } };
        }
    }

    public static partial class Builders
    {
        /// <summary>
        /// The lane spacing and the width of the passenger, jump-road, barricade and bump colliders
        /// all use this value, so each of those spans exactly one lane.
        /// </summary>
        public const float LaneWidth = 4f;

        // The Map scene: a ride. CoreManager with the road (lanes, makers and pools, sections), the HUD over it and
        // the ride's sounds; the car itself comes from NecessaryInfo's prefab in CoreManager.Awake.
        public static void Map()
        {
            // The match's car is settled first, before any of the scene is built.
            RideMatch();
            GameObject road = Game.Obj("Road");
            LineManager lanes = Game.Add<LineManager>("Lanes", road);
            // Lane centres are (i − 1.5) × 4: i = 0..3 gives -6, -2, 2, 6, which is 4 apart and
            // centred on x = 0.
            lanes.MyLine = new LineManager.Line[4];
            for (int i = 0; i < 4; i++)
                lanes.MyLine[i] = new LineManager.Line { X = (i - 1.5f) * LaneWidth };

            PassengerPool passengers = Game.Add<PassengerPool>("Passengers", road);
            // One passenger prefab fills a pool of 10.
            passengers.Prefabs = new EnvironmentObject[] { RidePassenger() };
            passengers.Count = 10;
            PasserPool passers = Game.Add<PasserPool>("Passers", road);
            passers.Count = 6;
            // The passer pool gets one class level with default values.
            passers.EOP = new[] { new PasserPool.PasserClassLevel() };
            Pool jumps = Game.Add<Pool>("JumpRoads", road);
            jumps.Prefabs = new EnvironmentObject[] { RideJumpRoad() };
            jumps.Count = 3;
            Maker passengerMaker = Game.Add<Maker>("PassengerMaker", road);
            // The passenger and passer makers are switched to their own pool fields. The other
            // makers use the general Pool field.
            passengerMaker.PassngerPoolActive = true;
            passengerMaker.PassengerPool = passengers;
            Maker passerMaker = Game.Add<Maker>("PasserMaker", road);
            passerMaker.PasserPoolActive = true;
            passerMaker.PasserPool = passers;
            Maker jumpMaker = Game.Add<Maker>("JumpRoadMaker", road);
            jumpMaker.Pool = jumps;
            Pool cars = Game.Add<Pool>("ObstacleCars", road);
            cars.Prefabs = new EnvironmentObject[] { RideObstacleCar() };
            cars.Count = 4;
            Maker carMaker = Game.Add<Maker>("ObstacleCarMaker", road);
            carMaker.Pool = cars;
            Pool bumps = Game.Add<Pool>("Bumps", road);
            // Both bump kinds come from RideBump and differ only in name and type.
            bumps.Prefabs = new EnvironmentObject[] { RideBump("SpeedBump", ObstacleType.SpeedBump), RideBump("EmptyBump", ObstacleType.EmptyBump) };
            bumps.Count = 4;
            Maker bumpMaker = Game.Add<Maker>("BumpMaker", road);
            bumpMaker.Pool = bumps;

            EnvironmentManager environment = Game.Add<EnvironmentManager>("Environment", road);
            // The environment manager gets the lanes and the makers.
            environment.MyLineManager = lanes;
            environment.MyMakers = new[] { passengerMaker, passengerMaker, passerMaker, jumpMaker, carMaker, bumpMaker };
            EnvironmentAdmin admin = Game.Add<EnvironmentAdmin>("EnvironmentAdmin", road);
            // Sections of 250 along the road: a rule section, then an alley, in turn.
            SectionType[] kinds = { SectionType.NoHorn, SectionType.Alley, SectionType.NoOverSpeed, SectionType.Alley, SectionType.NoStop, SectionType.Alley };
            // There are 24 sections of 250, covering z 0 to 6000, and the six kinds repeat four
            // times. For example, i = 7 gives kinds[1], an Alley, from 1750 to 2000.
            for (int i = 0; i < 24; i++)
                admin.Sections.Add(new EnvironmentAdmin.Section { Type = kinds[i % kinds.Length], StartZ = i * 250f, EndZ = (i + 1) * 250f });

            GameObject camera = Game.Obj("MainCamera");
            // The camera starts above the leftmost lane (x -6), 6 up and 42 back.
            camera.transform.position = new Vector3(lanes.MyLine[0].X, 6f, -42f);
            CameraSystem cameraSystem = Game.Add<CameraSystem>(camera);
            cameraSystem.CameraTransfrom = camera.transform;
            cameraSystem.GameMainCamera = Game.Add<Camera>(camera);
            // The shake gets its own Animator on the camera object.
            Game.Add<CameraShake>(camera).MyAnimator = Game.Add<Animator>(camera);

            GameObject driver = Game.Obj("Driver");
            // The controller lives on its own object and moves the separate Driver object through
            // DriverTransform.
            DriverController driverController = Game.Add<DriverController>("DriverController");
            driverController.DriverTransform = driver.transform;
            driverController.MyAnimator = Game.Add<Animator>(driver);

            CarAudioSystem carAudio = Game.Add<CarAudioSystem>("CarAudio");
            carAudio.EngineSource = Game.Add<AudioSource>(carAudio.gameObject);
            // The engine clip is 600 seconds long and the horn 1 second. The bump and door clips
            // go to the effects source.
            carAudio.EngineSource.clip = RideClip("Engine", 600f);
            carAudio.HornSource = Game.Add<AudioSource>(Game.Obj("Horn", carAudio.gameObject));
            carAudio.HornSource.clip = RideClip("Horn", 1f);
            carAudio.EffectSource = Game.Add<AudioSource>(Game.Obj("Effects", carAudio.gameObject));
            carAudio.BumpClip = RideClip("Bump", 0.5f);
            carAudio.DoorClip = RideClip("Door", 0.5f);
            DriverVoices voices = Game.Add<DriverVoices>("DriverVoices");
            // This gives eight clips, Driver0 to Driver7.
            voices.Clips = RideClips("Driver", 8);

            GameObject canvas = Game.Obj("GamePlayCanvas");
            CoreManager core = Game.Add<CoreManager>("CoreManager");
            core.MyEnvironmentManager = environment;
            core.MyEnvironmentAdmin = admin;
            core.MyCameraSystem = cameraSystem;
            core.MyDriverController = driverController;
            core.DriverCamera = Game.Obj("DriverCamera");
            core.MyAudioSource = Game.Add<AudioSource>(core.gameObject);
            // The game-over sound plays from CoreManager's own source.
            core.MyAudioSource.clip = RideClip("GameOver", 2f);
            core.MainMaterial = new Material { name = "MapMaterial" };
            core.MainTexture = new Texture { name = "MapTexture" };
            core.PoliceSirenAlarmVisual = Game.Obj("PoliceSiren", null, false);
            // The speed board starts with the text "0.0".
            core.SpeedBoard = Game.Text("SpeedBoard", canvas, "0.0");

            RadioPlayer radio = Game.Add<RadioPlayer>("Radio");
            radio.MyAudioSource = Game.Add<AudioSource>(radio.gameObject);
            core.MyRadioPlayer = radio;

            GamePlayHUD hud = Game.Add<GamePlayHUD>("GamePlayHUD", canvas);
            string[] panels = { "StartPanel", "DrivePanel", "DriverOutPanel", "ShipmentPanel", "BusyPanel" };
            // The GetInButton line below picks its panel by casting GamePlayHUDState.DriverOut to
            // an index into this array. So this order has to follow that enum's numbering.
            hud.StatePanels = System.Array.ConvertAll(panels, p => Game.Obj(p, hud.gameObject, false));
            hud.GetOutButton = Game.Obj("GetOutButton", hud.gameObject);
            // The get-in button starts hidden, under the driver-out panel.
            hud.GetInButton = Game.Obj("GetInButton", hud.StatePanels[(int)GamePlayHUDState.DriverOut], false);
            hud.LeagueTotalDistanceObj = Game.Obj("LeagueTotalDistance", canvas, false);
            hud.MyLeagueAlert = RideLeagueAlert(canvas);
            hud.MyCloudMessage = Game.Add<CloudMessage>("CloudMessage", canvas, false);
            core.MyGamePlayHUD = hud;

            SystemHUD system = Game.Add<SystemHUD>("SystemHUD", canvas);
            system.PauseButton = Game.Obj("PauseButton", system.gameObject);
            // Each system page starts hidden, and only the pause button shows.
            system.PausePage = Game.Obj("PausePage", system.gameObject, false);
            system.RepechagePage = Game.Obj("RepechagePage", system.gameObject, false);
            system.GameOverPage = Game.Obj("GameOverPage", system.gameObject, false);
            system.LeagueLoadingPage = Game.Obj("LeagueLoadingPage", system.gameObject, false);
            system.TelegramPage = Game.Obj("TelegramPage", system.gameObject, false);
            system.QuestDonePanel = Game.Obj("QuestDonePanel", system.gameObject, false);
            system.MyEasterEggGiftPage = RideEggPage(canvas);
            RideLeaguePages(system);
            core.MySystemHUD = system;

            SettingsInformation settings = Game.Add<SettingsInformation>("Settings", canvas);
            settings.SettingsPanel = Game.Obj("SettingsPanel", settings.gameObject, false);
            // The radio mark is active but hidden along with its inactive panel.
            settings.RadioOnMark = Game.Obj("RadioOn", settings.SettingsPanel);

            Mirror mirror = Game.Add<Mirror>("Mirror", canvas);
            mirror.MyGameObject = Game.Obj("MirrorView", mirror.gameObject, false);
            // Heads and LockedSeats are parallel: index i is seat i in both.
            mirror.Heads = new Image[3];
            mirror.LockedSeats = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                mirror.Heads[i] = Game.Add<Image>("Seat" + i, mirror.MyGameObject, false);
                mirror.LockedSeats[i] = Game.Obj("Locked" + i, mirror.MyGameObject, false);
            }
            mirror.ExitingSign = Game.Obj("ExitingSign", mirror.MyGameObject, false);
            core.MyMirrorHUD = mirror;

            PassengerExitPlan exitPlan = Game.Add<PassengerExitPlan>("ExitPlan", canvas);
            exitPlan.MyGameObject = Game.Obj("ExitPlanView", exitPlan.gameObject, false);
            exitPlan.RightSign = Game.Obj("ExitRight", exitPlan.MyGameObject, false);
            exitPlan.LeftSign = Game.Obj("ExitLeft", exitPlan.MyGameObject, false);
            exitPlan.Head = Game.Add<Image>("ExitHead", exitPlan.MyGameObject);
            core.MyPassengerExitPlan = exitPlan;

            HUDSectionPreview preview = Game.Add<HUDSectionPreview>("SectionBoards", canvas);
            // The four boards are built hidden, in this order.
            preview.Boards = System.Array.ConvertAll(new[] { "BoardCrossRoad", "BoardNoHorn", "BoardOverSpeed", "BoardNoPark" }, b => Game.Obj(b, preview.gameObject, false));
            core.MySectionsPreview = preview;

            NotficationGamePlay notification = Game.Add<NotficationGamePlay>("Notification", canvas);
            notification.MyGameObject = Game.Obj("NotificationView", notification.gameObject, false);
            notification.MessageText = Game.Text("NotificationText", notification.MyGameObject);
            core.MyNotfication = notification;

            ShowInformationThings info = Game.Add<ShowInformationThings>("Information", canvas);
            // The four info panels are built hidden, in this order.
            info.Panels = System.Array.ConvertAll(new[] { "InfoAmbulance", "InfoBeggar", "InfoJumpRoad", "InfoPolice" }, n => Game.Obj(n, info.gameObject, false));
            core.MyShowEOI = info;

            PurchaseQuestionGamePlayUi question = Game.Add<PurchaseQuestionGamePlayUi>("PurchaseQuestion", canvas);
            question.MyGameObejct = Game.Obj("PurchaseQuestionPage", question.gameObject, false);
            question.NameText = Game.Text("PurchaseName", question.MyGameObejct);
            question.PriceText = Game.Text("PurchasePrice", question.MyGameObejct);
            core.MyPQUI = question;

            TutorialClass tutorial = Game.Add<TutorialClass>("Tutorial", canvas);
            tutorial.MyGameObject = Game.Obj("TutorialView", tutorial.gameObject);
            tutorial.StartPage = Game.Obj("TutorialStart", tutorial.MyGameObject, false);
            tutorial.ExitPlanPage = Game.Obj("TutorialExitPlan", tutorial.MyGameObject, false);
            core.MyTutorialClass = tutorial;

            Mooii mooii = Game.Add<Mooii>("Mooii", canvas);
            mooii.RightObject = Game.Obj("MooiiRight", mooii.gameObject, false);
            mooii.LeftObject = Game.Obj("MooiiLeft", mooii.gameObject, false);
            core.MyMoooi = mooii;

            TireTrail trail = Game.Add<TireTrail>("TireTrails");
            trail.Trails = new[] { Game.Obj("TireTrail0", trail.gameObject, false).transform, Game.Obj("TireTrail1", trail.gameObject, false).transform };
            core.MyTireTrail = trail;

            GameObject pad = Game.Obj("TouchPad", canvas);
            // The pad is sized from the screen at build time. The size is read only once.
            Game.Add<RectTransform>(pad).sizeDelta = new Vector2(Screen.width, Screen.height);
            Game.Add<TouchPad>(pad);
            core.MySwipeSystem = Game.Add<SwipeSystem>(pad);
            // SwipeSystem's MinimumPixel is set to 4.
            core.MySwipeSystem.MinimumPixel = 4;
            // The fingerprint starts hidden under the pad and is given its own SpriteRenderer.
            FingerPrint finger = Game.Add<FingerPrint>("FingerPrint", pad, false);
            finger.MySpriterendere = Game.Add<SpriteRenderer>(finger.gameObject);
            finger.MyTransform = finger.transform;
            finger.MyGameObject = finger.gameObject;

            BumpNotfication bump = Game.Add<BumpNotfication>("BumpNotification", canvas);
            bump.MyAudioSource = Game.Add<AudioSource>(bump.gameObject);
            bump.MyAudioSource.clip = RideClip("BumpAlert", 0.5f);
            // The bump sign starts hidden.
            bump.D = Game.Obj("BumpSign", bump.gameObject, false);
            BorderColorSystem border = Game.Add<BorderColorSystem>("Border", canvas);
            border.BorderImage = Game.Add<Image>(border.gameObject);
            border.MyAnimator = Game.Add<Animator>(border.gameObject);

            // The repair pages are built last, after the rest of the HUD.
            RideRepairPages(canvas);
        }

        // Started at the Map without the menu: the match is the player's first car (a new player gets one), as the
        // menu would have chosen it.
        static void RideMatch()
        {
            // The match to fill is MainManager's current one.
            MainManager.MatchDetails match = MainManager.Instance.CurrentMacth;
            // A car already chosen with a normal prefab is left as it is.
            if (match.Car != null && match.Car.NormalPrefab != null)
                return;
            // A player with no cars first gets the catalogue's first car type.
            if (PlayerData.GetInt("PlayerCarCount", 0) == 0)
                PlayerInformation.Instance.AddCar(DataBase.Instance.Car[0].MyType);
            // The type stored for car 0 indexes DataBase's car list, and that entry's clone
            // becomes the match's car.
            match.Car = (DataBase.CarItem)DataBase.Instance.Car[PlayerData.GetInt("PlayerCar0Type")].Clone();
            // The car's name is read separately, from "PlayerCar0Name".
            match.Car.Name = PlayerData.GetString("PlayerCar0Name");
        }

        // The repair dialog comes first: the ride's repair page listens to it from its Awake.
        static void RideRepairPages(GameObject canvas)
        {
            RepairPageUI dialog = Game.Add<RepairPageUI>("RepairDialog", canvas);
            dialog.MyGameObject = Game.Obj("RepairDialogPage", dialog.gameObject, false);
            // The titles follow the order Oil, Pile, Tire, BreakePad and start hidden.
            dialog.Titles = System.Array.ConvertAll(new[] { "Oil", "Pile", "Tire", "BreakePad" }, n => Game.Obj("Repair" + n + "Title", dialog.MyGameObject, false));
            dialog.PriceText = Game.Text("RepairPrice", dialog.MyGameObject);

            GamePlayRepairPage page = Game.Add<GamePlayRepairPage>("RepairPage", canvas);
            page.MyAnimator = Game.Add<Animator>(page.gameObject);
            page.RepairManAvatar = Game.Add<Image>("RepairMan", page.gameObject);
            page.HealthBodyText = Game.Text("BodyHealth", page.gameObject);
            string[] parts = { "Oil", "Pile", "Tire", "BreakePad" };
            // Each of the four bars gets a fill and a value text, indexed in the order of parts.
            page.Bars = new UIBarScript[4];
            for (int i = 0; i < 4; i++)
            {
                page.Bars[i] = Game.Add<UIBarScript>(parts[i] + "Bar", page.gameObject);
                page.Bars[i].Fill = Game.Add<RectTransform>(parts[i] + "BarFill", page.Bars[i].gameObject);
                page.Bars[i].ValueText = Game.Text(parts[i] + "Value", page.Bars[i].gameObject);
            }
            // There are five buttons: the four parts, then Body.
            page.RepairsButtons = System.Array.ConvertAll(new[] { "Oil", "Pile", "Tire", "BreakePad", "Body" }, n => Game.Add<Button>("Repair" + n + "Button", page.gameObject));
            // Each consumable gets its own free-repair button on the page.
            page.OilEgg = RideEggButton(page.gameObject, Consumables.Oil);
            page.PileEgg = RideEggButton(page.gameObject, Consumables.Pile);
            page.TireEgg = RideEggButton(page.gameObject, Consumables.Tire);
            page.BreakePadEgg = RideEggButton(page.gameObject, Consumables.BreakePad);
        }

        static EasterEggConsumableRepairButton RideEggButton(GameObject page, Consumables type)
        {
            // The object's name appends the enum value's text, for example FreeRepairOil.
            EasterEggConsumableRepairButton b = Game.Add<EasterEggConsumableRepairButton>("FreeRepair" + type, page);
            b.Type = type;
            b.MyButton = Game.Add<Button>(b.gameObject);
            return b;
        }

        // The gift page of the easter eggs met on the ride: one egg a number, opened one at a time.
        static EasterEggRewardUIBase RideEggPage(GameObject canvas)
        {
            EasterEggRewardUIBase page = Game.Add<EasterEggRewardUIBase>("EasterEggPage", canvas);
            page.MyGameObject = Game.Obj("EasterEggView", page.gameObject, false);
            page.ParentOfEggs = Game.Add<RectTransform>("Eggs", page.MyGameObject);
            // The four egg slots sit 40 apart, from -40 to 80.
            page.Poses = new List<float> { -40f, 0f, 40f, 80f };
            page.CorrectButtonObj = Game.Obj("ClaimButton", page.MyGameObject, false);
            page.CorrectButtonObjTransform = page.CorrectButtonObj.transform;
            page.CorrectTextButton = Game.Text("ClaimText", page.CorrectButtonObj);

            // The egg is a prefab, and the page keeps its EasterEggRewardUI.
            GameObject egg = Host.Prefab(new GameObject("Egg"));
            EasterEggRewardUI ui = Game.Add<EasterEggRewardUI>(egg);
            ui.MyRectTransform = Game.Add<RectTransform>(egg);
            ui.ItemImage = Game.Add<Image>(egg);
            ui.ItemText = Game.Text("EggText", egg);
            ui.MyButton = Game.Add<Button>(egg);
            ui.MyAnimator = Game.Add<Animator>(egg);
            // The egg's Animator starts disabled, and EggOpenClip is added alongside it.
            ui.MyAnimator.enabled = false;
            egg.AddComponent<EggOpenClip>();
            ui.CoinSprite = new Sprite { name = "Coin" };
            ui.CoinText = "Coins";
            // The sprites and texts pair by index: four of each.
            ui.RepairConsumerSprite = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
            ui.TextRepairConsumer = new[] { "Oil", "Battery", "Tyre", "Brake pad" };
            ui.NothingSprite = new Sprite { name = "Nothing" };
            ui.NothingText = "Nothing";
            page.Prefab = ui;
            return page;
        }

        static AudioClip RideClip(string name, float length)
        {
            // Builds a named clip of the given length in seconds.
            return new AudioClip { name = name, length = length };
        }

        static AudioClip[] RideClips(string name, int count)
        {
            // Clips are named name0, name1 and so on, each 1 second long. A count of 0 gives an
            // empty array.
            AudioClip[] clips = new AudioClip[count];
            for (int i = 0; i < count; i++)
                clips[i] = RideClip(name + i, 1f);
            return clips;
        }

        // The taxi: tagged Player, with its box (sized from the model's mesh) and a Rigidbody for the
        // triggers, the doors, the passengers' entry point, the lane arrows and the air trails.
        internal static GameObject RideTaxi(string name)
        {
            // The taxi is made as a prefab. Its "Player" tag is set right after.
            GameObject car = Host.Prefab(new GameObject(name));
            car.tag = "Player";
            CarControler c = Game.Add<CarControler>(car);
            c.CarTransform = car.transform;
            // The entry point is at local x -1.5, the same spot as the left door.
            c.EnterPassengerToCarPosition = RideAt(Game.Obj("EnterPosition", car), -1.5f, 0f);
            c.ModelParent = Game.Obj("ModelParent", car).transform;
            c.Doors = new[] { RideAt(Game.Obj("DoorLeft", car), -1.5f, 0f), RideAt(Game.Obj("DoorRight", car), 1.5f, 0f) };
            c.MyConsumer = Game.Add<CarConsumer>(car);
            c.MyArrowSystem = Game.Add<ArrowSystem>(car);
            c.MyArrowSystem.ArrowRight = Game.Obj("ArrowRight", car, false);
            c.MyArrowSystem.ArrowLeft = Game.Obj("ArrowLeft", car, false);
            // This box is the collider that FindMeshBound receives, along with the body's mesh.
            BoxCollider box = car.AddComponent<BoxCollider>();
            car.AddComponent<Rigidbody>();
            GameObject body = Game.Obj("Body", car);
            c.BodyAnimator = Game.Add<Animator>(body);
            FindMeshBound bound = Game.Add<FindMeshBound>(body);
            bound.MyMeshFilter = body.AddComponent<MeshFilter>();
            // The mesh's bounds are centred on the body with a size of (2, 4, 1.5).
            bound.MyMesh = bound.MyMeshFilter.mesh = new Mesh { bounds = new Bounds(new Vector3(0f, 0f, 0f), new Vector3(2f, 4f, 1.5f)) };
            bound.MyCollider = box;
            AirTrailSystem air = Game.Add<AirTrailSystem>(car);
            // There are two trail renderers, left then right.
            air.MyAirTrails = new[] { Game.Add<TrailRenderer>("AirTrailLeft", car), Game.Add<TrailRenderer>("AirTrailRight", car) };
            return car;
        }

        // A passenger waiting on a lane; the car boards it standing within its box (its lane, 4 ahead or behind).
        static Passenger RidePassenger()
        {
            GameObject go = Host.Prefab(new GameObject("Passenger"));
            Passenger p = Game.Add<Passenger>(go);
            p.MyTransform = go.transform;
            p.MyAnimator = Game.Add<Animator>(go);
            p.MyVoices = Game.Add<PassengerVoices>(go);
            // The passenger has four voice clips, Passenger0 to Passenger3.
            p.MyVoices.Clips = RideClips("Passenger", 4);
            p.LookAterTransfrom = Game.Obj("LookAt", go).transform;
            p.Box = Game.Obj("Box", go, false);
            p.ShipmentIcon = Game.Obj("ShipmentIcon", go, false);
            p.HeadSprite = new Sprite { name = "PassengerHead" };
            // The collider is one lane (4) wide and 8 long along z.
            go.AddComponent<BoxCollider>().size = new Vector3(LaneWidth, 2f, 8f);
            return p;
        }

        // A pedestrian: the walker crosses the lanes with its scare trigger; the look is put under ModelParent.
        internal static Passer RidePasser()
        {
            GameObject go = Host.Prefab(new GameObject("Passer"));
            Passer p = Game.Add<Passer>(go);
            p.MyTransform = go.transform;
            // The hierarchy runs Passer, then Walker, then Facing, then ModelParent, with LookAt
            // directly under Walker.
            GameObject walker = Game.Obj("Walker", go);
            p.ModelTransfrom = walker.transform;
            p.ObjectTransform = Game.Obj("Facing", walker).transform;
            p.ParentOfModel = Game.Obj("ModelParent", p.ObjectTransform.gameObject).transform;
            p.LoockAter = Game.Obj("LookAt", walker).transform;
            p.GeneralSpeed = 1f;
            p.WalkTime = 2f;
            PasserTriggerManage trigger = Game.Add<PasserTriggerManage>("ScareTrigger", walker);
            trigger.MyPasser = p;
            // The scare trigger's box measures 1 × 2 × 1.
            BoxCollider box = trigger.gameObject.AddComponent<BoxCollider>();
            box.size = new Vector3(1f, 2f, 1f);
            trigger.MyCollier = box;
            p.MyChecker = trigger;
            return p;
        }

        // The jump road on a lane: the arrows launch the car from JumpStart to JumpEnd over the barricade between.
        static JumpRoad RideJumpRoad()
        {
            GameObject go = Host.Prefab(new GameObject("JumpRoad"));
            JumpRoad road = Game.Add<JumpRoad>(go);
            road.MyTransform = go.transform;
            JumpRoadArrows arrows = Game.Add<JumpRoadArrows>("JumpArrows", go);
            arrows.MyTransform = arrows.transform;
            arrows.MyRoad = road;
            // The arrows' trigger is one lane wide and 2 deep.
            arrows.gameObject.AddComponent<BoxCollider>().size = new Vector3(LaneWidth, 1f, 2f);
            arrows.StartPositon2 = RideAt(Game.Obj("JumpStart", go), 0f, 0f);
            arrows.EndPosition2 = RideAt(Game.Obj("JumpEnd", go), 0f, 30f);
            Baricade baricade = Game.Add<Baricade>("Baricade", go);
            // The barricade sits at z 15, midway between the start at 0 and the end at 30.
            baricade.MyTransform = RideAt(baricade.gameObject, 0f, 15f);
            baricade.MyJumpRoad = road;
            Game.Add<BaricadeCollider>(baricade.gameObject).MyBaricade = baricade;
            baricade.gameObject.AddComponent<BoxCollider>().size = new Vector3(LaneWidth, 1f, 1f);
            return road;
        }

        // A slow car in its lane (slower than the taxi's normal speed, so the taxi overtakes it).
        static ObstacleCar RideObstacleCar()
        {
            GameObject go = Host.Prefab(new GameObject("ObstacleCar"));
            ObstacleCar c = Game.Add<ObstacleCar>(go);
            c.MyTransform = go.transform;
            // The obstacle car's normal speed is 3 and its hurry speed 6.
            c.Speed = 3f;
            c.HurrySpeed = 6f;
            return c;
        }

        // A bump across a lane (or its empty block) that the taxi drives over.
        static Obstacle RideBump(string name, ObstacleType type)
        {
            GameObject go = Host.Prefab(new GameObject(name));
            Obstacle o = Game.Add<Obstacle>(go);
            o.MyTransform = go.transform;
            o.Type = type;
            // The bump's box is one lane wide, 1 high and 1 deep.
            go.AddComponent<BoxCollider>().size = new Vector3(LaneWidth, 1f, 1f);
            return o;
        }

        static Transform RideAt(GameObject go, float x, float z)
        {
            // y is always 0. The position is local to the parent, and the transform is returned so
            // the call can be used inline.
            go.transform.localPosition = new Vector3(x, 0f, z);
            return go.transform;
        }
    }
}
