/*
 * Checks the quest manager, which loads its three slots from the PlayerPrefs keys q0 to q2.
 * Gameplay calls such as DistanceCovered, Horn, Jumped and PickedUpPassenger feed progress, while
 * MakeNewQuests and GameFinished replace or reset slots and save them. Several tests restart a
 * scene to prove that what was saved is what is reloaded. Indexes follow the list below, so 12 is
 * round 1 entry 0 and 28 is round 2 entry 4.
 */
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The managers' quest list: 0 CoverDistance 1000, 1 PickUpPassengers 3, 2 EarnMoney 500, 3 DropOffPassengers 3,
    // 4 HornOneGame 5, 5 Jump 2, 6 Horn 10, 7 NearMiss (not available), 8 GoLessThanXSpeed 500 <60,
    // 9 GoMoreThanXSpeedOneGame 300 >40, 10 PickUpSpecificPassenger 2 type 1, 11 CrashBetween 1 in 500..1000;
    // three rounds (entry + 12 * round).
    public class QuestTests : GameTest
    {
        /// <summary>
        /// The keys must be written before Game.Start, which loads the slots from them.
        /// </summary>
        QuestManager StartWith(int q0, int q1, int q2)
        {
            PlayerPrefs.SetInt("q0", q0);
            PlayerPrefs.SetInt("q1", q1);
            PlayerPrefs.SetInt("q2", q2);
            Game.Start("Menu");
            return QuestManager.Instance;
        }

        [Fact]
        public void CompletedQuestsAreAnnouncedInTurnThenReplacedSavedAndReloaded()
        {
            Game.Start("Menu");
            QuestManager qm = QuestManager.Instance;
            Assert.Equal(new[] { 0, 1, 2 }, qm.currentQuestIndexes);
            // While IsCounting is false earnings aren't counted, so the 500 coins leave EarnMoney
            // at 0.
            qm.IsCounting = false;
            MainManager.Instance.EarnCoin(500);
            Assert.Equal(0f, qm[2].ProgressFloat);
            qm.IsCounting = true;
            // 250 of CoverDistance's 1000 shows that unfinished progress survives the replacement
            // below; then 300 + 200 = 500 completes EarnMoney 500.
            qm.DistanceCovered(250f, false, false, 30f);
            MainManager.Instance.EarnCoin(300);
            MainManager.Instance.EarnCoin(200);
            Host.RunFrames(1);
            Text notice = Game.Get<Text>("QuestDoneText");
            Assert.Equal("EarnMoney 500", notice.text);
            for (int i = 0; i < 3; i++)
            {
                qm.PickedUpPassenger((PassengerType)0, false, false);
            }
            // The second finished quest waits its turn: after 1 s the first notice still shows,
            // and by 2.5 s the second has replaced it.
            Host.RunSeconds(1f);
            Assert.Equal("EarnMoney 500", notice.text);
            Host.RunSeconds(1.5f);
            Assert.True(notice.gameObject.activeInHierarchy);
            Assert.Equal("PickUpPassengers 3", notice.text);

            Assert.True(qm.HasCompletedQuest());
            // The finished slots 1 and 2 take the next free entries 3 and 4, while slot 0 keeps
            // its 250; the restart proves all of this was saved.
            qm.MakeNewQuests();
            Assert.False(qm.HasCompletedQuest());
            Game.Start("Menu");
            qm = QuestManager.Instance;
            Assert.Equal(new[] { 0, 3, 4 }, qm.currentQuestIndexes);
            Assert.Equal(250f, qm[0].ProgressFloat);
            Assert.Equal(0f, qm[1].ProgressFloat);
        }

        [Fact]
        public void ARideOnTheMapCountsItsDistanceAndAPickUp()
        {
            PlayerData.SetFloat("SD" + StatisticsData.SDType.PlayCount, 1f);
            Game.Start("Map");
            QuestManager qm = QuestManager.Instance;
            CarControler car = CarControler.Instance;
            // With no makers, the only object on the road is the passenger the test puts there.
            CoreManager.Instance.MyEnvironmentManager.MyMakers = new Maker[0];
            Game.Command("click GamePlayHUD GetInDriver_Up");
            Game.Command("wait 1.2");
            EnvironmentObject p = Game.Get<Maker>("PassengerMaker").PutEnvironmentObject(car.MyLineController.CurrentLine, 0f);
            EnvironmentAdmin.Instance.AddObject(p);
            while (car.CarTransform.position.z < -3f)
                Host.RunFrames(1);
            Game.Command("click GamePlayHUD Brake_Down");
            Game.Command("wait 3");

            Assert.Equal(new[] { (Passenger)p }, car.MyPassengers);
            Assert.Equal(1f, qm[1].ProgressFloat);
            // Expected distance is MyZ + 30: if MyZ ends at 12.3, quest 0 expects 42.3 to two
            // decimals and TotalDistance expects 42.
            float driven = car.MyZ + 30f;
            Assert.Equal(driven, qm[0].ProgressFloat, 2);
            Assert.Equal((int)driven, (int)StatisticsData.Instance.GetValue(StatisticsData.SDType.TotalDistance));
        }

        // The panel's end pays and replaces the finished slot, so the next ride goes straight to game over.
        [Fact]
        public void TheQuestPanelAfterARidePaysReplacesAndClosesTheFinishedQuest()
        {
            PlayerData.SetFloat("SD" + StatisticsData.SDType.PlayCount, 1f);
            // Slot 0 starts as entry 4, HornOneGame 5, which the five horns below complete.
            PlayerPrefs.SetInt("q0", 4);
            Game.Start("Map");
            Play.Do("click GamePlayHUD GetInDriver_Up");
            for (int i = 0; i < 5; i++)
                Play.Do("click GamePlayHUD Horn_Down", "click GamePlayHUD Horn_Up");
            // With a finished quest, the end of the ride reaches the Quest state instead of game
            // over.
            Play.Do("click CoreManager PlayerWasted", "wait 1", "click CoreManager CheckEasterEggGiftAvailbe");
            Assert.Equal(GameState.Quest, CoreManager.Instance.CurrentGameState);
            int before = MainManager.Instance.Coin;
            // Ending the panel pays 100 coins and moves on to the game over page.
            Play.Do("click CoreManager EndQuestDonePanel");
            Assert.Equal(before + 100, (int)MainManager.Instance.Coin);
            Assert.False(Play.Shown("QuestDonePanel"));
            Assert.True(Play.Shown("GameOverPage"));

            Game.Start("Map");
            // Slot 0 now holds the next entry, 5, at 0; with no finished quest the next ride ends
            // straight at GameOver.
            Assert.Equal(5, QuestManager.Instance.currentQuestIndexes[0]);
            Assert.Equal(0f, QuestManager.Instance[0].ProgressFloat);
            Play.Do("click GamePlayHUD GetInDriver_Up", "click CoreManager PlayerWasted", "wait 1", "click CoreManager CheckEasterEggGiftAvailbe");
            Assert.Equal(GameState.GameOver, CoreManager.Instance.CurrentGameState);
        }

        [Fact]
        public void ParameterConditionsGateProgress()
        {
            QuestManager qm = StartWith(8, 9, 10);
            // Each leg is 10 and each goal gets two of them. The expected 20s fit speeds read as
            // whole numbers: 59 and 40 are under 60, while 59 and 60 are over 40, so 40.9 counts
            // for the first quest only.
            qm.DistanceCovered(10f, false, false, 59.9f);
            qm.DistanceCovered(10f, false, false, 60.5f);
            qm.DistanceCovered(10f, false, false, 40.9f);
            Assert.Equal(20f, qm[0].ProgressFloat);
            Assert.Equal(20f, qm[1].ProgressFloat);
            qm.PickedUpPassenger((PassengerType)2, false, false);
            qm.PickedUpPassenger((PassengerType)1, false, false);
            Assert.Equal(1f, qm[2].ProgressFloat);

            // Slot 2 is entry 35, round 2's CrashBetween.
            qm = StartWith(8, 9, 35);
            // 499 and 1001 fall outside the window while 500 counts and, below, 1000 does too,
            // whatever was hit.
            qm.CrashedIntoCar(CarType.PersonalOldBenz, 499);
            qm.CrashedIntoObstacle(ObstacleType.Baricade, 1001);
            qm.CrashIntoAmbulance(500);
            Assert.Equal(1f, qm[2].ProgressFloat);
            qm.CrashedIntoObstacle(ObstacleType.Cone, 700);
            qm.CrashedIntoCar(CarType.PersonalOldBenz, 1000);
            Assert.True(qm[2].Finished);
        }

        [Fact]
        public void LaterRoundsScaleGoalAndXpUpToTheCap()
        {
            QuestManager qm = StartWith(12, 21, 28);
            // Round 1 turns 1000 into 1500 with 15 xp, and 300 into 360 while the speed 40 stays;
            // round 2 turns 5 into 10 with 20 xp, and the description uses the scaled goal.
            Assert.Equal(new[] { 1500 }, qm[0].param);
            Assert.Equal(15, qm[0].xp);
            Assert.Equal(new[] { 360, 40 }, qm[1].param);
            Assert.Equal(new[] { 10 }, qm[2].param);
            Assert.Equal(20, qm[2].xp);
            Assert.Equal("HornOneGame 10", qm.GetQuestDescText(qm[2]));
        }

        [Fact]
        public void NewQuestsSkipActiveUnavailableAndFamilyEntriesAndWrapRound()
        {
            QuestManager qm = StartWith(4, 5, 2);
            qm.Jumped();
            qm.Jumped();
            // The replacement for Jump passes 6 (Horn, of the family of slot 0's HornOneGame) and
            // 7 (NearMiss, not available), lands on 8 and is saved to q1 at once.
            qm.MakeNewQuests();
            Assert.Equal(new[] { 4, 8, 2 }, qm.currentQuestIndexes);
            Assert.Equal(8, PlayerPrefs.GetInt("q1"));

            // The saved unavailable entry 7 is replaced on load with 1, while 12 and 35 stay.
            qm = StartWith(12, 7, 35);
            Assert.Equal(new[] { 12, 1, 35 }, qm.currentQuestIndexes);
        }

        // The editor's reorder (its context menu) with family pairs at both ends of the list.
        [Fact]
        public void ReorderingRepetitiveQuestsWithPairsAtBothEndsKeepsEveryQuest()
        {
            QuestManager qm = StartWith(0, 1, 2);
            QuestType[] types =
            {
                QuestType.Horn, QuestType.HornOneGame, QuestType.Jump, QuestType.EarnMoney, QuestType.CoverDistance,
                QuestType.DropOffPassengers, QuestType.NearMiss, QuestType.GoLessThanXSpeed,
                QuestType.PickUpSpecificPassenger, QuestType.CrashBetween, QuestType.HornOneGame, QuestType.Horn,
            };
            qm.quests = System.Array.ConvertAll(types, t => new Quest { type = t });
            // The method is non-public, so it is called through reflection under its own spelling;
            // renaming it breaks this test at run time.
            typeof(QuestManager).GetMethod("FindRepetetiveQuests", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(qm, null);
            // The comparison is sorted, so the order may change, but no type may be lost or
            // duplicated, and the first two must not be of one family.
            Assert.Equal(types.OrderBy(t => t), qm.quests.Select(q => q.type).OrderBy(t => t));
            Assert.False(Quest.IsThisQuestsFromAFamily(qm.quests[0].type, qm.quests[1].type));
        }

        [Fact]
        public void GameFinishedResetsOnlyUnfinishedOneGameQuests()
        {
            QuestManager qm = StartWith(4, 9, 6);
            qm.Horn();
            qm.Horn();
            qm.Horn();
            // Three horns leave slots 0 and 2 at 3; 300 driven at 50 finishes slot 1.
            qm.DistanceCovered(300f, false, false, 50f);
            // Only the unfinished one-game quest, slot 0, drops to 0; the finished slot stays
            // finished and Horn keeps its 3 through the reload.
            qm.GameFinished();
            Game.Start("Menu");
            qm = QuestManager.Instance;
            Assert.Equal(0f, qm[0].ProgressFloat);
            Assert.True(qm[1].Finished);
            Assert.Equal(3f, qm[2].ProgressFloat);
        }
    }
}
