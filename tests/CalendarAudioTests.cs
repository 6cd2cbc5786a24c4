/*
 * Checks the holiday calendar and the audio queue by stepping the engine with Host.RunFrames and
 * Host.RunSeconds. CalendarTests start the Loader scene with both holiday dates moved to next
 * month. They then watch lastTime, which stays 0 until the first check, to time that check, its
 * cache and TestMode. AudioTests queue AudioPart values through keys, a pedestrian collision or
 * AudioManager.Play, and read which clip the manager's AudioSource is playing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using Servers;
using UnityEngine;
using Xunit;
using EidDay = CalendarSystem.EidDay;

namespace Tests
{
    public class CalendarTests : GameTest
    {
        // Dates a month away from today, so the first check gives None online or offline.
        static CalendarSystem StartCalendar()
        {
            Game.Start("Loader");
            CalendarSystem calendar = CalendarSystem.Instance;
            // Next month: month 5 gives 6, and December gives 12 % 12 + 1 = 1, still in the
            // current year.
            int month = DateTime.Now.Month % 12 + 1;
            calendar.CharshanbeSooriDate = new CalendarSystem.EidDaysDate { Year = DateTime.Now.Year, Month = month, Day = 13 };
            calendar.SizdebedarDate = new CalendarSystem.EidDaysDate { Year = DateTime.Now.Year, Month = month, Day = 2 };
            return calendar;
        }

        static void RunUntilChecked(CalendarSystem calendar)
        {
            // A lastTime of 0 means no check yet; this runs up to 500 frames and stops as soon as
            // it is set.
            for (int i = 0; i < 500 && calendar.lastTime == 0; i++)
                Host.RunFrames(1);
        }

        [Fact]
        public void FirstCheckFiveSecondsAfterStartFillsTheCache()
        {
            CalendarSystem calendar = StartCalendar();
            // A day the check must overwrite, so None below proves a check ran.
            calendar.CurrentDay = EidDay.Sizdahbedar;
            Host.RunSeconds(4.8f);
            Assert.Equal(0f, calendar.lastTime);
            RunUntilChecked(calendar);
            Assert.InRange(calendar.lastTime, 5f, 10f);
            Assert.Equal(EidDay.None, calendar.CurrentDay);
        }

        [Fact]
        public void CacheAnswersWithinEveryTimeThenTestModeGivesEidDay()
        {
            CalendarSystem calendar = StartCalendar();
            calendar.EveryTime = 10;
            RunUntilChecked(calendar);
            calendar.TestMode = true;
            var got = new List<EidDay>();
            // Within EveryTime of the first check the cached None answers, even in TestMode; after
            // 10 s the next call gets EidDay, and so does the one after it.
            calendar.GetEidDay(got.Add);
            Host.RunSeconds(10f);
            calendar.GetEidDay(got.Add);
            calendar.GetEidDay(got.Add);
            Assert.Equal(new[] { EidDay.None, EidDay.EidDay, EidDay.EidDay }, got);
        }

        [Fact]
        public void WorldTimeAnswersTodayInTehranFromTheTimezoneService()
        {
            // 21:00 UTC is already the next day in Tehran.
            StandInServer.UtcNow = new DateTime(2026, 3, 20, 21, 0, 0, DateTimeKind.Utc);
            StartCalendar();
            DateTime got = DateTime.MinValue;
            VelmeRel.WorldTime.GetTime(d => got = d);
            // Sleeps between frames so the answer has real time to arrive, and stops once got
            // changes.
            for (int i = 0; i < 500 && got == DateTime.MinValue; i++)
            {
                System.Threading.Thread.Sleep(2);
                Host.RunFrames(1);
            }
            Assert.Equal(new DateTime(2026, 3, 21), got);
        }

        [Fact]
        public void CheckGivesTheHolidayBands()
        {
            CalendarSystem calendar = StartCalendar();
            calendar.CharshanbeSooriDate = new CalendarSystem.EidDaysDate { Year = 2018, Month = 3, Day = 13 };
            calendar.SizdebedarDate = new CalendarSystem.EidDaysDate { Year = 2018, Month = 4, Day = 2 };
            // Each holiday date gives its own day, and the two days checked between them give
            // EidDay; a later day, month or year gives None.
            Assert.Equal(EidDay.CharshanbeSoori, calendar.Check(new DateTime(2018, 3, 13)));
            Assert.Equal(EidDay.EidDay, calendar.Check(new DateTime(2018, 3, 20)));
            Assert.Equal(EidDay.EidDay, calendar.Check(new DateTime(2018, 4, 1)));
            Assert.Equal(EidDay.Sizdahbedar, calendar.Check(new DateTime(2018, 4, 2)));
            Assert.Equal(EidDay.None, calendar.Check(new DateTime(2018, 4, 3)));
            Assert.Equal(EidDay.None, calendar.Check(new DateTime(2018, 5, 1)));
            Assert.Equal(EidDay.None, calendar.Check(new DateTime(2019, 4, 1)));
        }
    }

    public class AudioTests : GameTest
    {
        static string Playing()
        {
            AudioSource player = AudioManager.Instance.Player;
            // The clip's name while playing, or "-" when idle.
            return player.isPlaying ? player.clip.name : "-";
        }

        [Fact]
        public void KeysQueuePartsInOrderAndTPlaysAtOnce()
        {
            Game.Start("AdTest");
            // The first part plays at once as Horn, and the next one, a Hello clip, plays a second
            // later.
            Game.Command("key Q");
            Game.Command("key W");
            Game.Command("key E");
            Assert.Equal("Horn", Playing());
            Host.RunSeconds(1f);
            Assert.StartsWith("Hello", Playing());
            Host.RunSeconds(1f);
            Assert.Equal("-", Playing()); // Late waited more than its MaxWait of 1 s: dropped
            Game.Command("key R");
            Game.Command("key W");
            // T plays Crash at once instead of waiting its turn, leaving one part queued.
            Game.Command("key T");
            Assert.Equal("Crash", Playing());
            Assert.Single(AudioManager.Instance.PlayList);
        }

        [Fact]
        public void ScaredPedestrianScreamsThroughTheQueueBeforeTheDriversLine()
        {
            PlayerData.SetFloat("SD" + StatisticsData.SDType.PlayCount, 1f); // not the first ride: no tutorial
            Game.Start("Map");
            CarControler car = CarControler.Instance;
            Game.Command("click GamePlayHUD GetInDriver_Up");
            Game.Command("wait 1.2");
            Game.Command("click GamePlayHUD GasAcc_Down");
            Game.Command("wait 2");
            // A pedestrian is put 5 ahead of the car in its lane, and a trigger enter with the
            // car's collider scares it.
            Passer passer = (Passer)Game.Get<Maker>("PasserMaker").PutEnvironmentObject(car.MyLineController.CurrentLine, car.CarTransform.position.z + 5f);
            Host.SendTriggerEnter(passer.MyChecker.gameObject, car.GetComponent<Collider>());
            Assert.Equal("Scream", Playing());
            // The scream plays while the pedestrian voice and the driver's crash line wait in the
            // queue in that order.
            Assert.Equal(new[] { "PasserVoice", "DriverPasserCrash" }, AudioManager.Instance.PlayList.Select(p => p.Name));
        }

        static AudioManager.AudioPart Part(float maxWait, params string[] clips)
        {
            // Each clip lasts 1 s, so running 1.1 s takes playback past one clip.
            return new AudioManager.AudioPart { MaxWait = maxWait, Clip = Array.ConvertAll(clips, c => new AudioClip { name = c, length = 1f }) };
        }

        [Fact]
        public void PartIsDroppedOnlyWhenItsTurnComesAfterMaxWait()
        {
            Game.Start("Store");
            AudioManager audio = AudioManager.Instance;
            audio.Play(Part(-1f, "A"));
            audio.Play(Part(0.5f, "Expired"));
            audio.Play(Part(1.5f, "InTime"));
            // At 1.1 s A has ended: Expired waited past its 0.5 and is dropped, while InTime is
            // still within 1.5 and plays.
            Host.RunSeconds(1.1f);
            Assert.Equal("InTime", Playing());
        }

        [Fact]
        public void PartWithSeveralClipsNeverRepeatsItsLastClip()
        {
            Game.Start("Store");
            AudioManager.AudioPart part = Part(-1f, "A", "B");
            var played = new List<string>();
            for (int i = 0; i < 6; i++)
            {
                AudioManager.Instance.Play(part);
                played.Add(Playing());
                Host.RunSeconds(1.1f);
            }
            // With two clips, never repeating the last means alternating, starting from B.
            Assert.Equal(new[] { "B", "A", "B", "A", "B", "A" }, played);
        }
    }
}
