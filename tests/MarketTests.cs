/*
 * Checks the used-car market that DataBase keeps. MakeSecondCars draws cars from the store
 * catalogue, prices them and saves them by name, and LoadSecondHandCars reads them back. The
 * Menu's newspaper shows and sells the listings. Tests that start a scene twice rely on PlayerData
 * surviving the restart, so the second start reads what the first saved. The market is made a
 * little after a scene starts, which is why Host.RunSeconds(1.1f) comes before it is read.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MarketTests : GameTest
    {
        [Fact]
        public void MarketIsMadeOnFirstStartAndTheNewspaperShowsItNextStart()
        {
            Game.Start("Menu");
            Host.RunSeconds(1.1f);
            // Names and prices from the first start are kept to compare with what the second start
            // loads.
            string[] names = DataBase.Instance.SecondHandCars.Select(c => c.Name).ToArray();
            int[] prices = DataBase.Instance.SecondHandCars.Select(c => c.Price).ToArray();
            // Each name is a catalogue type followed by four digits.
            Assert.All(names, n => Assert.Matches("^(Benz|Camaro)[0-9]{4}$", n));

            Game.Start("Menu");
            DataBase.CarItem car = DataBase.Instance.SecondHandCars[0];
            Assert.Equal(names, DataBase.Instance.SecondHandCars.Select(c => c.Name));
            Assert.Equal(prices, DataBase.Instance.SecondHandCars.Select(c => c.Price));
            // The first listing shows the car's name, its price grouped by thousands between two
            // fixed words, and one of the newspaper feed's descriptions.
            Assert.Contains(car.FarsiName, Play.Text("Agahi0Title"));
            Assert.Equal("ﻪﻜﺳ" + car.Price.ToString("#,0") + "ﺖﻤﯿﻗ", Play.Text("Agahi0Price"));
            Assert.Contains(Play.Text("Agahi0Description"), MainManager.Instance.MyNewsPaperFeed.Descriptions);

            // Clicking a listing marks it visited even when the player cannot pay.
            Game.Command("click Agahi0 OnClick");
            Assert.True(Host.Find("Agahi0Visited").activeSelf);
            Assert.True(car.SecondHandCarVisit);
            Assert.Contains("ﯽﻓﺎﻛ ﻪﻜﺳ", Play.Text("Message1")); // 1000 coins: not enough
        }

        // The market made a second after the first start is the one the open page shows and sells, once.
        [Fact]
        public void BuyingMarksTheCarSoldAndPutsItInTheGarage()
        {
            Game.Start("Menu");
            Host.RunSeconds(1.1f);
            DataBase.CarItem car = DataBase.Instance.SecondHandCars[1];
            Assert.Equal("ﻪﻜﺳ" + car.Price.ToString("#,0") + "ﺖﻤﯿﻗ", Play.Text("Agahi1Price"));
            // Adding twice the price makes sure the purchase goes through. The second click must
            // not charge again, so coins fall by one price only.
            MainManager.Instance.Coin += 2 * car.Price;
            int coins = MainManager.Instance.Coin;
            Play.Do("click Agahi1 OnClick", "click Agahi1 OnClick");
            Assert.Equal(coins - car.Price, (int)MainManager.Instance.Coin);
            Assert.True(Host.Find("Agahi1Sold").activeSelf);

            // The sold mark and the garage entry survive a restart, and the listing's button is
            // turned off.
            Game.Start("Menu");
            Assert.True(DataBase.Instance.SecondHandCars[1].SecondHandCarSold);
            Assert.Contains(car.Name, PlayerInformation.Instance.PlayerCar.Select(c => c.Name));
            Assert.False(Game.Get<Button>("Agahi1").interactable);
        }

        // A listing reloads as the catalogue car it was drawn from, though a later car shares its type.
        [Fact]
        public void AUsedCarReloadsAsTheCarItWasDrawnFrom()
        {
            Game.Start("Store");
            DataBase db = DataBase.Instance;
            // The copy shares the first car's type but is out of the store and comes last, so a
            // lookup by type that took the last match would give an unavailable car. With 30
            // draws, the first two cars are almost sure to appear.
            DataBase.CarItem notSold = (DataBase.CarItem)db.Car[0].Clone();
            notSold.AvailableInStore = false;
            db.Car = new[] { db.Car[0], db.Car[1], notSold };
            db.SecondHandCarsCount = 30;
            db.MakeSecondCars();
            db.LoadSecondHandCars();
            Assert.All(db.SecondHandCars, c => Assert.True(c.AvailableInStore));
        }

        [Fact]
        public void MarketIsMadeAgainOnlyOnANewDay()
        {
            Game.Start("Store");
            Host.RunSeconds(1.1f);
            string first = DataBase.Instance.SecondHandCars[0].Name;
            Game.Start("Store");
            Host.RunSeconds(1.1f);
            Assert.Equal(first, DataBase.Instance.SecondHandCars[0].Name);
            // DayOfYear % 365 + 1 differs from today on every day: day 100 stores 101, day 365
            // stores 1 and day 366 stores 2. The market stays as it was until the delayed remake
            // runs, and the remake saves today back.
            PlayerData.SetInt("LastDayGive", DateTime.Now.DayOfYear % 365 + 1);
            Game.Start("Store");
            Assert.Equal(first, DataBase.Instance.SecondHandCars[0].Name);
            Host.RunSeconds(1.1f);
            Assert.NotEqual(first, DataBase.Instance.SecondHandCars[0].Name);
            Assert.Equal(DateTime.Now.DayOfYear, PlayerData.GetInt("LastDayGive"));
        }

        [Fact]
        public void UsedCarPriceIsCatalogueLessRepairsLess15To20PercentFlooredTo500()
        {
            Game.Start("Store");
            DataBase db = DataBase.Instance;
            db.SecondHandCarsCount = 30;
            db.MakeSecondCars();
            NecessaryInfo info = NecessaryInfo.Instance;
            foreach (DataBase.CarItem car in db.SecondHandCars)
            {
                // Every used car is worn below 100 everywhere, so each repair is taken off.
                float repairs = info.PilePrice + info.OilPrice + info.BreakePadPrice + info.TirePrice + info.RepairBodyHealthPrice(car.CarHealthState);
                // Worn is the catalogue price less all five repairs. The price lies between 80 and
                // 85 percent of worn, floored to a multiple of 500, so the lower bound allows 500
                // less. For worn 20000 the range is 16000 to 17000.
                float worn = db.Car.First(c => c.MyType == car.MyType).PriceDefault - repairs;
                Assert.Equal(0, car.Price % 500);
                Assert.InRange(car.Price, worn * 0.8f - 500, worn * 0.85f);
                // The saved price is the one a later load reads back.
                Assert.Equal(car.Price, PlayerData.GetInt(car.Name + "-Price"));
            }
        }

        [Fact]
        public void OnlyCoinPricedCarsInTheStoreAreDrawn()
        {
            Game.Start("Store");
            DataBase db = DataBase.Instance;
            db.SecondHandCarsCount = 10;
            // A cash-priced car is never drawn, and neither is one missing from the store, so with
            // ten draws each case leaves only the other type.
            db.Car[1].CashPriceDefault = true;
            db.MakeSecondCars();
            Assert.All(db.SecondHandCars, c => Assert.Equal(CarType.PersonalOldBenz, c.MyType));
            db.Car[1].CashPriceDefault = false;
            db.Car[0].AvailableInStore = false;
            db.MakeSecondCars();
            Assert.All(db.SecondHandCars, c => Assert.Equal(CarType.PersonalChevroletCamaro, c.MyType));
        }

        [Fact]
        public void PurchasesDecorationsWearAndRepairAreSavedPerItemName()
        {
            Game.Start("Store");
            DataBase db = DataBase.Instance;
            // Each change is saved under its item's name, and the second start reads every one
            // back.
            db.DRadio[1].Purchased = true;
            db.DMirror[2].Purchased = true;
            db.CurrentDRadio = 1;
            db.NumberOfEasterEggGiftDRadio = 1;
            db.Car[0].Health = 55;
            db.Car[0].TireValue = 30;
            db.Car[0].RepairingBodySetTime = 63812345678L;

            Game.Start("Store");
            db = DataBase.Instance;
            Assert.True(db.DRadio[1].Purchased);
            Assert.False(db.DRadio[2].Purchased);
            // The ratio, the distance count and the health state are worked out from the restored
            // purchases and wear, so they check the saved values indirectly.
            Assert.Equal(1.25f, db.GetDecorationsRatio(), 3);
            Assert.Equal(3 - 2 - 1, db.GetDistanceDecorationCurrentNumber(DataBase.DecorationsType.Radio));
            Assert.Equal(HealthState.HalfRuined, db.Car[0].CarHealthState);
            Assert.Equal(30f, db.Car[0].TireValue);
            Assert.Equal(63812345678L, db.Car[0].RepairingBodySetTime);
            // The untouched second car keeps full health.
            Assert.Equal(100f, db.Car[1].Health);
            Assert.Equal(20000 - 1000 - 2000, db.Car[0].CalcuteSecondCarPrice());
        }
    }
}
