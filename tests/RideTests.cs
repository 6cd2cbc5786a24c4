/*
 * Drives rides on the Map through HUD clicks, TouchPad swipes and frame stepping. StartRide loads
 * a cleared road and starts the car, Put places objects as the environment manager does, and
 * DriveTo, MoveCar and Board bring the car to them. The tests check boarding and fares, section
 * fines, HUD panels, purchase prompts, near misses and bumps, the crash and end-of-game screens,
 * pedestrian lanes and passenger renderers. Every test calls StartRide first, since it sets core
 * and car for the current scene.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    // A ride on the Map, driven by the HUD's buttons and swipes. Sections on the map: NoHorn [0,250),
    // Alley, NoOverSpeed [500,750), Alley, NoStop [1000,1250), Alley, then again.
    public class RideTests : GameTest
    {
        /// <summary>
        /// Set by StartRide to the loaded scene's instances; tests use them after it returns.
        /// </summary>
        CoreManager core;
        CarControler car;

        // A ride after the first game (no tutorial) on a road the test fills itself; the engine is started.
        void StartRide()
        {
            PlayerData.SetFloat("SD" + StatisticsData.SDType.PlayCount, 1f);
            Game.Start("Map");
            core = CoreManager.Instance;
            car = CarControler.Instance;
            // Emptied so the environment manager generates nothing during the test.
            core.MyEnvironmentManager.MyMakers = new Maker[0];
            // Objects already active at load are turned off, so the road starts empty.
            foreach (GameObject go in Host.AllGameObjects())
            {
                EnvironmentObject o = go.GetComponent<EnvironmentObject>();
                if (o != null && o.Active)
                    o.Deactive();
            }
            // The 1.2 s wait lets the engine start before any driving.
            Play.Do("click GamePlayHUD GetInDriver_Up");
            Play.Do("wait 1.2");
        }

        // As the environment manager puts an object on the road.
        static T Put<T>(string maker, int lane, float z) where T : EnvironmentObject
        {
            EnvironmentObject o = Game.Get<Maker>(maker).PutEnvironmentObject(lane, z);
            EnvironmentAdmin.Instance.AddObject(o);
            // The cast throws InvalidCastException when the maker builds a different kind of
            // object than T.
            return (T)o;
        }

        void DriveTo(float z)
        {
            // Steps single frames until the car reaches z; the car must be moving forward, since
            // the loop has no limit.
            while (car.CarTransform.position.z < z)
                Host.RunFrames(1);
        }

        void MoveCar(float z)
        {
            Vector3 p = car.CarTransform.position;
            // Jumps along the road, keeping the lane's x and setting y to 0; the extra frame lets
            // section checks see the new place.
            car.CarTransform.position = new Vector3(p.x, 0f, z);
            Host.RunFrames(1);
        }

        // Stops beside a waiting passenger on the car's lane and lets it board.
        Passenger Board(float z)
        {
            // Stopping 3 short leaves the passenger within reach, the 3 s hold gives it time to
            // get in, and the release lets the caller drive on.
            Passenger p = Put<Passenger>("PassengerMaker", car.MyLineController.CurrentLine, z);
            DriveTo(z - 3f);
            Play.Do("click GamePlayHUD Brake_Down");
            Play.Do("wait 3");
            Play.Do("click GamePlayHUD Brake_Up");
            return p;
        }

        [Fact]
        public void ARidePicksUpAPassengerAndItPaysAtTheDoorItAskedFor()
        {
            StartRide();
            // Equal minimum and maximum fix the trip at exactly 100.
            NecessaryInfo.Instance.MinTripLength = NecessaryInfo.Instance.MaxTripLength = 100f;
            Passenger p = Board(0f);
            Assert.Equal(new[] { p }, car.MyPassengers);
            Assert.True(Host.Find("Seat0").activeInHierarchy);

            Play.Do("click GamePlayHUD GasAcc_Down");
            // Runs frames until the passenger asks to get out; CurrentExitPlanRight then gives the
            // side it wants.
            while (car.WantExitPassengers.Count == 0)
                Host.RunFrames(1);
            bool right = core.CurrentExitPlanRight;
            Assert.True(Host.Find(right ? "ExitRight" : "ExitLeft").activeInHierarchy);
            Assert.Equal(right, Host.Find("ArrowRight").activeInHierarchy);
            // A right exit takes four left-to-right swipes, from lane 0 to lane 3; a left exit
            // needs no steering, as the car is expected on lane 0 already.
            for (int i = 0; right && i < 4; i++)
            {
                Play.Do("mouse TouchPad down 100 900 0");
                Play.Do("mouse TouchPad up 900 900 0");
            }
            Assert.Equal(right ? 3 : 0, car.MyLineController.CurrentLine);
            Play.Do("click GamePlayHUD GasAcc_Up");
            Play.Do("click GamePlayHUD Brake_Down");
            Play.Do("wait 2");

            // After the stop the passenger has left and paid: 1100 coins go with a recorded fare
            // of 100, and the exit and mirror views are closed.
            Assert.Empty(car.MyPassengers);
            Assert.Equal(1100, (int)MainManager.Instance.Coin);
            Assert.Equal(100f, StatisticsData.Instance.GetValue(StatisticsData.SDType.TaxiFare));
            Assert.False(Host.Find("ExitPlanView").activeSelf);
            Assert.False(Host.Find("MirrorView").activeSelf);
        }

        [Fact]
        public void TheFareFollowsTheBandSinceAskingScaledByCarAndMapOnce()
        {
            StartRide();
            // The two ratios multiply: 2 × 1.5 = 3.
            MainManager.Instance.CurrentMacth.Car.RatioCarForPassenger = 2f;
            MainManager.Instance.CurrentMacth.CurrentMap.PassengerPriceRatio = 1.5f;
            // Driven since asking: green under 30, yellow under 60, red under 90, nothing beyond.
            float[] driven = { 10f, 40f, 70f, 100f };
            // Base fares of 100, 70, 40 and 0, each times 3; for example, 40 driven since asking
            // is yellow, and 70 × 3 = 210.
            int[] fares = { 300, 210, 120, 0 };
            for (int i = 0; i < driven.Length; i++)
            {
                Passenger p = Put<Passenger>("PassengerMaker", 2, 100f + 20f * i);
                p.TripLength = 100f;
                // The asked-to-exit point is set behind the car by the distance driven, which
                // picks the band.
                p.AskToExitPosz = car.CarTransform.position.z - driven[i];
                int before = MainManager.Instance.Coin;
                // Called twice, yet the coin difference must equal one fare.
                p.PayMoney();
                p.PayMoney();
                Assert.Equal(fares[i], MainManager.Instance.Coin - before);
            }
        }

        [Fact]
        public void AnOffenceIsFinedOnceASectionAndOnlyInItsSection()
        {
            StartRide();
            List<Abuse> fines = new List<Abuse>();
            core.OnPlayerAbusedPoliceEvent += fines.Add;
            Play.Do("click GamePlayHUD Horn_Down");
            Play.Do("click GamePlayHUD Horn_Up");
            // 10 and 20 lie in the first NoHorn section and give one fine between them; 260 is an
            // alley and gives none; 1510 starts the next NoHorn section after the 1500 cycle and
            // gives the second. The horn at the start adds nothing beyond these.
            foreach (float z in new[] { 10f, 20f, 260f, 1510f })
            {
                MoveCar(z);
                Play.Do("click GamePlayHUD Horn_Down");
                Play.Do("click GamePlayHUD Horn_Up");
            }
            Assert.Equal(new[] { Abuse.Horn, Abuse.Horn }, fines);

            // In NoOverSpeed, 3 s of gas brings an Overspeed fine; in NoStop, braking to a stop
            // brings a Stop fine.
            MoveCar(510f);
            Play.Do("click GamePlayHUD GasAcc_Down");
            Play.Do("wait 3");
            Play.Do("click GamePlayHUD GasAcc_Up");
            MoveCar(1010f);
            Play.Do("click GamePlayHUD Brake_Down");
            Play.Do("wait 2");
            Assert.Equal(new[] { Abuse.Horn, Abuse.Horn, Abuse.Overspeed, Abuse.Stop }, fines);
        }

        [Fact]
        public void TheHudFollowsTheCarAndTheGameState()
        {
            StartRide();
            var cases = new (CarState, GamePlayHUDState, string)[]
            {
                (CarState.NoDriverInCar, GamePlayHUDState.Start, "StartPanel"),
                (CarState.Starting, GamePlayHUDState.Start, "StartPanel"),
                (CarState.Idle, GamePlayHUDState.Normal, "DrivePanel"),
                (CarState.Braking, GamePlayHUDState.Normal, "DrivePanel"),
                (CarState.SpeedUp, GamePlayHUDState.Normal, "DrivePanel"),
                (CarState.DriverOut, GamePlayHUDState.DriverOut, "DriverOutPanel"),
                (CarState.PassengerWithShipmentWaiting, GamePlayHUDState.WaitForGetOutOrGo, "ShipmentPanel")
            };
            // Setting only the car state must switch the HUD within one frame, with the pause
            // button shown in every case.
            foreach (var (state, hud, panel) in cases)
            {
                car.CurrentCarState = state;
                Host.RunFrames(1);
                Assert.Equal(hud, core.MyGamePlayHUD.CurrentGamePlayHUDState);
                Assert.True(Host.Find(panel).activeSelf);
                Assert.True(Host.Find("PauseButton").activeSelf);
            }

            // While paused, Time.time doesn't advance over the 1 s wait and the HUD hides;
            // resuming lets time run again.
            Play.Do("click SystemHUD Pause_Click");
            float t = Time.time;
            Play.Do("wait 1");
            Assert.Equal(t, Time.time);
            Assert.Equal(GamePlayHUDState.Hide, core.MyGamePlayHUD.CurrentGamePlayHUDState);
            Assert.True(Host.Find("PausePage").activeSelf);
            Play.Do("click SystemHUD Resume_Click");
            Assert.False(Host.Find("PausePage").activeSelf);
            Assert.True(Time.time > t);
        }

        [Fact]
        public void APassengerAsksToLeaveOnlyWhenTheRoadAllowsIt()
        {
            StartRide();
            EnvironmentAdmin admin = core.MyEnvironmentAdmin;
            // Active police in the Gereftan state allow the alert; Detecting police, or an active
            // ambulance, don't.
            admin.PoliceActivated = true;
            admin.PoliceActiveObjectClass.CurrentPoliceCar = PoliceCarState.Gereftan;
            Assert.True(core.CanPassengerAlertToExit());
            admin.PoliceActiveObjectClass.CurrentPoliceCar = PoliceCarState.Detecting;
            Assert.False(core.CanPassengerAlertToExit());
            admin.PoliceActivated = false;
            admin.AmblanceActive = true;
            Assert.False(core.CanPassengerAlertToExit());

            Passenger p = Board(0f);
            // A trip length of 0 makes the passenger want out at once. While Sections[5] is None
            // it waits in PassengerWaitingForAlertExitList; once it is Alley the passenger moves
            // to WantExitPassengers and the exit plan shows.
            admin.Sections[5].Type = SectionType.None;
            p.TripLength = 0f;
            Play.Do("wait 1");
            Assert.Equal(new[] { p }, core.PassengerWaitingForAlertExitList);
            Assert.Empty(car.WantExitPassengers);
            admin.Sections[5].Type = SectionType.Alley;
            Play.Do("wait 0.1");
            Assert.Empty(core.PassengerWaitingForAlertExitList);
            Assert.Equal(new[] { p }, car.WantExitPassengers);
            Assert.True(Host.Find("ExitPlanView").activeSelf);
        }

        [Fact]
        public void TheFeatureButtonsAskToBuyAndTheDriverGetsOutOnlyWhereAllowed()
        {
            StartRide();
            // After 1 s of braking the hand brake, without its feature, opens the purchase
            // question with WantId 0.
            Play.Do("click GamePlayHUD Brake_Down");
            Play.Do("wait 1");
            Play.Do("click GamePlayHUD HandBrake_Up");
            Assert.Equal(0, PurchaseQuestionGamePlayUi.WantId);
            Play.Do("click PurchaseQuestion Close_Click");
            // Getting out without its feature opens question 1 and sets timeScale to 0; buying
            // with 5000 coins costs 3000 and resumes play.
            Play.Do("click GamePlayHUD GetOutDriver_Up");
            Assert.Equal(GameState.PurchaseQuestion, core.CurrentGameState);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(1, PurchaseQuestionGamePlayUi.WantId);
            MainManager.Instance.Coin = 5000;
            Play.Do("click PurchaseQuestion Buy_Click");
            Assert.Equal(GameState.Play, core.CurrentGameState);
            Assert.Equal(2000, (int)MainManager.Instance.Coin);

            // Even with the feature bought, getting out here is refused: a notification shows and
            // the driver stays in.
            Play.Do("click GamePlayHUD GetOutDriver_Up");
            Assert.True(Host.Find("NotificationView").activeSelf);
            Assert.NotEqual(CarState.DriverOut, car.CurrentCarState);
            // Jump roads forbid getting out; with police active, none of the states tried allows
            // it, whether detecting, not detecting or Gereftan.
            core.CurrentSectionType = SectionType.JumpRoad;
            Assert.False(core.CanGetOutDriver());
            EnvironmentAdmin.PoliceObject police = core.MyEnvironmentAdmin.PoliceActiveObjectClass;
            core.MyEnvironmentAdmin.PoliceActivated = true;
            police.CanDetect = true;
            core.CurrentSectionType = SectionType.NoHorn;
            Assert.False(core.CanGetOutDriver());
            police.CanDetect = false;
            Assert.False(core.CanGetOutDriver());
            police.CurrentPoliceCar = PoliceCarState.Gereftan;
            Assert.False(core.CanGetOutDriver());
            core.MyEnvironmentAdmin.PoliceActivated = false;

            // With police off, the car at 10 lets the driver out, and getting back in returns the
            // HUD to Normal.
            MoveCar(10f);
            Play.Do("click GamePlayHUD GetOutDriver_Up");
            Assert.Equal(CarState.DriverOut, car.CurrentCarState);
            Assert.True(Host.Find("GetInButton").activeSelf);
            Play.Do("click GamePlayHUD GetInDriver_Up");
            Assert.Equal(GamePlayHUDState.Normal, core.MyGamePlayHUD.CurrentGamePlayHUDState);
        }

        [Fact]
        public void ANearMissPaysOnceABumpUsesATyreAndAnEmptyBumpOnlyNotifies()
        {
            StartRide();
            int coins = MainManager.Instance.Coin;
            // The car passes two cars placed side by side at -20; up to 500 frames are run until
            // the coins change.
            Put<ObstacleCar>("ObstacleCarMaker", 1, -20f);
            Put<ObstacleCar>("ObstacleCarMaker", 2, -20f);
            Play.Do("click GamePlayHUD GasAcc_Down");
            for (int i = 0; i < 500 && MainManager.Instance.Coin == coins; i++)
                Host.RunFrames(1);
            Assert.True(Host.Find("MooiiRight").activeSelf);
            DriveTo(10f);
            // Two cars passed together pay mooiiCoinValue only once.
            Assert.Equal(coins + NecessaryInfo.Instance.mooiiCoinValue, (int)MainManager.Instance.Coin);

            DataBase.CarItem matchCar = MainManager.Instance.CurrentMacth.Car;
            float tyre = matchCar.TireValue;
            // A speed bump on lane 0 costs one tyre point and no bump sign; the empty bump below
            // costs nothing and shows the sign, and neither pays coins.
            Put<Obstacle>("BumpMaker", 0, 30f).Type = ObstacleType.SpeedBump;
            DriveTo(40f);
            Assert.Equal(tyre - 1f, matchCar.TireValue);
            Assert.False(Host.Find("BumpSign").activeSelf);
            Put<Obstacle>("BumpMaker", 0, 60f).Type = ObstacleType.EmptyBump;
            DriveTo(70f);
            Assert.Equal(tyre - 1f, matchCar.TireValue);
            Assert.True(Host.Find("BumpSign").activeSelf);
            Assert.Equal(coins + NecessaryInfo.Instance.mooiiCoinValue, (int)MainManager.Instance.Coin);
        }

        [Fact]
        public void ACrashOffersTheSecondChanceAndTheEndGoesThroughEggsQuestsAndTheNewspaper()
        {
            StartRide();
            Put<JumpRoad>("JumpRoadMaker", 1, 0f);
            Passenger ahead = Put<Passenger>("PassengerMaker", 2, 60f);
            DriveTo(4f);
            // At 4, a right swipe steers onto the jump road's lane; the crash opens the
            // second-chance page.
            Play.Do("mouse TouchPad down 100 900 0");
            Play.Do("mouse TouchPad up 900 900 0");
            Play.Do("wait 3");
            Assert.Equal(GameState.Repechage, core.CurrentGameState);
            Assert.True(Host.Find("RepechagePage").activeSelf);
            // Taking the second chance resumes play and clears the passenger ahead.
            Play.Do("click CoreManager TryAgain");
            Assert.Equal(GameState.Play, core.CurrentGameState);
            Assert.False(ahead.Active);

            // Ending the ride after AddEasterNumber(3) leads the check to the EasterEgg screen.
            core.PlayerWasted();
            core.AddEasterNumber(3);
            Play.Do("click CoreManager CheckEasterEggGiftAvailbe");
            Assert.Equal(GameState.EasterEgg, core.CurrentGameState);
            Assert.True(Host.Find("EasterEggView").activeSelf);

            // With the eggs cleared, 500 coins complete a quest (EarnMoney 500 is among the
            // default slots), so the check opens the Quest panel and ending it goes to GameOver.
            core.EasterEggNumber.Clear();
            core.AddCoin(500);
            Play.Do("click CoreManager CheckEasterEggGiftAvailbe");
            Assert.Equal(GameState.Quest, core.CurrentGameState);
            Assert.True(Host.Find("QuestDonePanel").activeSelf);
            Play.Do("click CoreManager EndQuestDonePanel");
            Assert.Equal(GameState.GameOver, core.CurrentGameState);
            Assert.True(Host.Find("GameOverPage").activeSelf);

            // With the player's first car marked IsAdvertised, ending the panel shows the Telegram
            // page instead, and GoGameOverStaff2 moves on to GameOver.
            PlayerInformation.Instance.PlayerCar[0].IsAdvertised = true;
            Play.Do("click CoreManager EndQuestDonePanel");
            Assert.Equal(GameState.Telegram, core.CurrentGameState);
            Assert.True(Host.Find("TelegramPage").activeSelf);
            Play.Do("click CoreManager GoGameOverStaff2");
            Assert.Equal(GameState.GameOver, core.CurrentGameState);
        }

        // A pedestrian taken from the pool again starts for the lane after its first, whichever lane it
        // last walked to.
        [Fact]
        public void APedestrianReusedFromThePoolWalksOnFromItsFirstLane()
        {
            StartRide();
            foreach (GameObject go in Host.AllGameObjects())
            {
                // Every passer already in the scene targets the last lane, so a reused one carries
                // that target in.
                Passer used = go.GetComponent<Passer>();
                if (used != null)
                    used.TargetLine = car.MyLineController.MyLine.Length - 1;
            }
            Passer passer = Put<Passer>("PasserMaker", 0, car.CarTransform.position.z + 60f);
            // Starting on lane 0 gives target 1, whatever target was left on the passer.
            Assert.Equal(1, passer.TargetLine);
        }

        // A pedestrian reused on a two-lane road walks to the other lane.
        [Fact]
        public void APedestrianReusedOnATwoLaneRoadWalksToTheOtherLane()
        {
            StartRide();
            LineManager lanes = car.MyLineController;
            foreach (EnvironmentObject used in Game.Get<PasserPool>("Passers").Items)
            {
                // Each pooled passer walks once from lane 0 before the road is cut to two lanes.
                used.Activate(0, car.CarTransform.position.z + 60f, lanes);
                used.Deactive();
            }
            lanes.MyLine = new[] { lanes.MyLine[0], lanes.MyLine[1] };
            Passer passer = Put<Passer>("PasserMaker", 0, car.CarTransform.position.z + 60f);
            Assert.Equal(1, passer.TargetLine);
        }

        // A passenger with an empty renderer slot and no shipment icon gets its look, boards and rides.
        [Fact]
        public void APassengerWithAnEmptiedRendererAndNoShipmentIconBoardsAndRides()
        {
            StartRide();
            Material look = new Material();
            foreach (GameObject go in Host.AllGameObjects())
            {
                // Every pooled passenger gets this shape, so whichever one is put on the road has
                // it.
                Passenger pooled = go.GetComponent<Passenger>();
                if (pooled == null)
                    continue;
                // As FixRenderers leaves the renderers: the Box's slot empty.
                pooled._myMeshRenderer = new[] { null, Game.Add<MeshRenderer>("Body", go) };
                pooled.MyMaterials = new[] { look };
                pooled.ShipmentIcon = null;
            }
            Passenger p = null;
            // Boarding and 2 s of driving must log no exception, and the look must end up on
            // renderer slot 1.
            string log = Logged(() =>
            {
                p = Board(car.CarTransform.position.z + 30f);
                Play.Do("click GamePlayHUD GasAcc_Down", "wait 2");
            });
            Assert.DoesNotContain("Exception", log);
            Assert.Equal(new[] { p }, car.MyPassengers);
            Assert.Same(look, p._myMeshRenderer[1].material);
        }

        // The car waits, gas or not, while a passenger walks to it, and drives on once the passenger is in.
        [Fact]
        public void TheCarWaitsForAPassengerWalkingToIt()
        {
            StartRide();
            Passenger p = Put<Passenger>("PassengerMaker", car.MyLineController.CurrentLine, 0f);
            DriveTo(0f);
            Play.Do("click GamePlayHUD Brake_Down");
            // The brake is held until the passenger starts walking to the car.
            while (!p.LerpToPos)
                Host.RunFrames(1);
            // The brake is released and gas pressed during the walk; after 5 s the passenger is in
            // and the car is moving.
            Play.Do("click GamePlayHUD Brake_Up", "click GamePlayHUD GasAcc_Down", "wait 5");
            Assert.Equal(new[] { p }, car.MyPassengers);
            Assert.True(car.Speed > 0f);
        }

        // A second chance taken while a passenger walks to the standing car leaves that passenger be.
        [Fact]
        public void ASecondChanceLetsTheWalkingPassengerBoard()
        {
            StartRide();
            Play.Do("click GamePlayHUD Brake_Down", "wait 3");
            float z = car.CarTransform.position.z;
            // The jump road goes on the next lane 15 behind the standing car, and the passenger 2
            // ahead on the car's own lane.
            Put<JumpRoad>("JumpRoadMaker", car.MyLineController.CurrentLine + 1, z - 15f);
            Passenger p = Put<Passenger>("PassengerMaker", car.MyLineController.CurrentLine, z + 2f);
            while (!p.LerpToPos)
                Host.RunFrames(1);
            // The swipe onto the jump road's lane crashes the car while the passenger walks.
            Play.Do("mouse TouchPad down 100 900 0", "mouse TouchPad up 900 900 0", "wait 1");
            Assert.Equal(GameState.Repechage, core.CurrentGameState);
            // After the second chance, the walking passenger still boards and the car drives on.
            Play.Do("click CoreManager TryAgain", "click GamePlayHUD Brake_Up", "click GamePlayHUD GasAcc_Down", "wait 5");
            Assert.Equal(new[] { p }, car.MyPassengers);
            Assert.True(car.Speed > 0f);
        }
    }
}
